/*
 * Page that shows and changes the user's location-permission setting. On load, the switch is set
 * from Settings. Checking or unchecking it writes the new value back at once. The return button
 * goes back in the navigation stack.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace WP7Weather
{
    public partial class PrivacyInfo : PhoneApplicationPage
    {
        public PrivacyInfo()
        {
            InitializeComponent();
            Loaded += PrivacyLoaded;
        }

        private void PrivacyLoaded(object sender, RoutedEventArgs e)
        {
            LocationSwitch.IsChecked = Settings.IsLocationEnabled();
        }

        private void ReturnClick(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void LocationSwitchChecked(object sender, RoutedEventArgs e)
        {
            Settings.SetLocationEnabled(true);
        }

        private void LocationSwitchUnchecked(object sender, RoutedEventArgs e)
        {
            Settings.SetLocationEnabled(false);
        }
    }
}
