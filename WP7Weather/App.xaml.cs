using System.Windows;
using Microsoft.Phone.Controls;
using WP7Weather.ViewModel;

namespace WP7Weather
{
    public partial class App : Application
    {
        private static CitiesVM viewModel;

        /// <summary>
        /// The view model that the pages share, made on first use.
        /// </summary>
        public static CitiesVM ViewModel
        {
            get { return viewModel ?? (viewModel = new CitiesVM()); }
        }

        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
