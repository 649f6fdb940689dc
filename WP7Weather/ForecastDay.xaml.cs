/*
 * User control whose code only loads its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WP7Weather
{
    public partial class ForecastDay : UserControl
    {
        public ForecastDay()
        {
            // Required to initialize variables
            this.InitializeComponent();
        }
    }
}
