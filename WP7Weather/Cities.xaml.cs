/*
 * Lets the user pick the city whose weather to show, either by typing with autocomplete or from
 * the phone's position. The suggestion list starts with a fixed set of cities added on first load.
 * It grows as each text change of three or more characters fetches matching names from the
 * GeoNames search. The location button starts a GeoCoordinateWatcher created in OnNavigatedTo; its
 * first position goes to a reverse geocode call, and the returned locality is written into the
 * text box. Submitting stores the city in the view model and isolated storage, then navigates to
 * MainPage.
 */
using System;
using System.Net;
using System.Windows;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using System.Device.Location;

using System.Windows.Navigation;
using System.Windows.Controls;

using SimpleWeather.Common.Utility;
using WP7Weather.Bing;

namespace WP7Weather {
    /// <summary>
    /// The Cities page.
    /// </summary>
    public partial class Cities : PhoneApplicationPage {
        /// <summary>
        /// Bound as the autocomplete's ItemsSource, so cities added later appear as suggestions
        /// without rebinding.
        /// </summary>
        ObservableCollection<string> _cities = new ObservableCollection<string>(); //A list for autocomplete

        /// <summary>
        /// Initializes a new instance of the <see cref="Cities"/> class.
        /// </summary>
        public Cities() {
            InitializeComponent();
            
            // Cities_Loaded unsubscribes itself, so this subscription seeds the list only once per
            // page instance.
            Loaded += Cities_Loaded;
        }

        /// <summary>
        /// Stays null until OnNavigatedTo creates it, and is set back to null whenever
        /// StopLocationWatcher runs.
        /// </summary>
        GeoCoordinateWatcher _watcher;

        protected override void OnNavigatedTo(NavigationEventArgs e) {
            base.OnNavigatedTo(e);

            // With no weather loaded yet, the previous page is taken off the back stack, so
            // pressing Back from here skips it.
            if (!App.ViewModel.IsDataLoaded) {
                NavigationService.RemoveBackEntry();
            }
            // Created on each arrival after StopLocationWatcher has disposed and cleared it, for
            // example after navigating away and back.
            if (_watcher == null) {
                _watcher = new GeoCoordinateWatcher();
                _watcher.StatusChanged += CheckForDisabledGPS;
                _watcher.PositionChanged += NewPosition;
            }
            
            // The button shows only when the device reports location available and the user's
            // setting allows it; an unset setting counts as allowed.
            if (_watcher.Status == GeoPositionStatus.Disabled) {
                LocationButton.Visibility = Visibility.Collapsed;
            }
            else {
                LocationButton.Visibility = Settings.IsLocationEnabled() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        void CheckForDisabledGPS(object sender, GeoPositionStatusChangedEventArgs e) {
            // Status can change to Disabled after Start, so the button is hidden here as well as
            // in OnNavigatedTo.
            if (e.Status == GeoPositionStatus.Disabled) {
                LocationButton.Visibility = Visibility.Collapsed;                
                MessageBox.Show("Sorry, your location services are disabled.  Please re-enable them or enter your city manually.");
                StopLocationWatcher();
            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e) {
            // Leaving the page always releases the watcher, so no position events arrive while
            // another page is showing.
            StopLocationWatcher();
            base.OnNavigatedFrom(e);
        }

        /// <summary>
        /// Stop the location watcher we use to retrieve gps data.
        /// </summary>
        private void StopLocationWatcher() {
            // Stop, unsubscribe, then Dispose, so the handlers cannot run against a watcher that
            // is being released.
            if (_watcher != null) {
                _watcher.Stop();
                try {
                    _watcher.PositionChanged -= NewPosition;
                    _watcher.StatusChanged -= CheckForDisabledGPS;
                }
                catch (Exception) {
                    //If we were disabled, we wouldn't have a listener for these events
                }
                _watcher.Dispose(); //And, we don't need the variable anymore
                _watcher = null;
            }
        }

        /// <summary>
        /// Loads all the default cities into an ObservableCollection, once: Loaded fires again
        /// each time the page comes back into view.
        /// </summary>
        void Cities_Loaded(object sender, RoutedEventArgs e) {
            Loaded -= Cities_Loaded;
            _cities.Add("Mexico City");
            _cities.Add("New York");
            _cities.Add("Los Angeles");
            _cities.Add("Chicago");
            _cities.Add("Toronto");
            _cities.Add("Havana");
            _cities.Add("Santo Domingo");
            _cities.Add("Houston");
            _cities.Add("Guadalajara");
            _cities.Add("Ecatepec");
            _cities.Add("Philadelphia");
            _cities.Add("Nezahualcoyotl");
            _cities.Add("Phoenix");
            _cities.Add("Puebla");
            _cities.Add("San Diego");
            _cities.Add("Monterrey");
            _cities.Add("Dallas");
            _cities.Add("San Antonio");
            _cities.Add("Tegucigalpa");
            _cities.Add("Tijuana");
            _cities.Add("Ciudad Juárez");
            _cities.Add("Managua");
            _cities.Add("Guatemala");
            _cities.Add("Port-au-Prince");
            _cities.Add("Montreal");
            _cities.Add("Leon");
            _cities.Add("Detroit");
            _cities.Add("Naucalpan");
            _cities.Add("Zapopan");
            _cities.Add("San Jose");
            _cities.Add("Calgary");
            _cities.Add("Tlalnepantla");
            _cities.Add("Indianapolis");
            _cities.Add("San Francisco");
            _cities.Add("Jacksonville");
            _cities.Add("Columbus");
            _cities.Add("Guadalupe");
            _cities.Add("Merida");
            _cities.Add("Chihuahua");
            _cities.Add("Edmonton");
            _cities.Add("Austin");
            _cities.Add("Memphis");
            _cities.Add("Baltimore");
            _cities.Add("Acapulco");
            _cities.Add("Winnipeg");
            _cities.Add("San Luis Potosí");
            _cities.Add("Mexicali");
            _cities.Add("Milwaukee");
            _cities.Add("Boston");
            _cities.Add("Aguascalientes");
            _cities.Add("Hermosillo");
            _cities.Add("Mississauga");
            _cities.Add("El Paso");
            _cities.Add("Kingston");
            _cities.Add("Nashville");
            _cities.Add("Denver");
            _cities.Add("Seattle");
            _cities.Add("Washington");
            _cities.Add("Culiacan");
            _cities.Add("Charlotte");
            _cities.Add("Fort Worth");
            _cities.Add("Saltillo");
            _cities.Add("Santiago de Cuba");
            _cities.Add("Portland");
            _cities.Add("Morelia");
            _cities.Add("Vancouver");
            _cities.Add("Queretaro");
            _cities.Add("Torreon");
            _cities.Add("Las Vegas");
            _cities.Add("Tucson");
            _cities.Add("Oklahoma City");
            _cities.Add("San Salvador");
            _cities.Add("New Orleans");
            _cities.Add("San Pedro Sula");
            _cities.Add("Cleveland");
            _cities.Add("Tlaquepaque");
            _cities.Add("Long Beach");
            _cities.Add("Santiago");
            _cities.Add("Albuquerque");
            _cities.Add("Kansas City");
            _cities.Add("Fresno");
            _cities.Add("Virginia Beach");
            _cities.Add("Atlanta");
            _cities.Add("Panama City");
            _cities.Add("San Juan");
            _cities.Add("Toluca");
            _cities.Add("Sacramento");
            _cities.Add("Mesa");
            _cities.Add("Durango");
            _cities.Add("Oakland");
            _cities.Add("Veracruz");
            _cities.Add("Cancun");
            _cities.Add("Tulsa");
            _cities.Add("Tuxtla Gutierrez");
            _cities.Add("Omaha");
            _cities.Add("Minneapolis");
            _cities.Add("Colorado Springs");
            _cities.Add("Miami");
            _cities.Add("Matamoros");
            _cities.Add("Honolulu");

            // Assigned after all default cities are added, so the control starts with the full
            // list.
            CityAutoComplete.ItemsSource = _cities;
        }

        /// <summary>
        /// Handles click events for the Submit button.
        /// Saves the city that was entered, and then switches to the MainPage
        /// to load its weather.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            //Don't allow empty cities
            string city = CityAutoComplete.SearchText;
            // Null or empty text leaves the page unchanged; any other text, even one not in the
            // suggestions, is accepted.
            if (string.IsNullOrEmpty(city))
                return;
            // The view model is updated before the storage write and the navigation, so MainPage
            // can read the city from it.
            App.ViewModel.CurrentCity = CityAutoComplete.SearchText;
            //Save city to isolated storage
            if (IsolatedStorageSettings.ApplicationSettings.Contains(GlobalConstants.City))
                IsolatedStorageSettings.ApplicationSettings[GlobalConstants.City] = CityAutoComplete.SearchText;
            else
                IsolatedStorageSettings.ApplicationSettings.Add(GlobalConstants.City, CityAutoComplete.SearchText);
            // Navigates forward rather than back, so MainPage loads again with the new city.
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Handles the TextChanged event. If there's more than two chars
        /// in the box we select cities that match.
        /// </summary>
        private void CityAutoComplete_TextChanged(object sender, RoutedEventArgs e) {
            // Three or more characters trigger a search, for example "Bos" does and "Bo" does not;
            // each qualifying change starts its own request.
            if (CityAutoComplete.Text.Length > 2) {
                WebClient wc = new WebClient();
                wc.DownloadStringCompleted += AddCities;
                // The typed text is URL-escaped, and maxRows=3 limits each response to at most
                // three matches.
                wc.DownloadStringAsync(new Uri("http://ws.geonames.org/searchJSON?name_startsWith=" + Uri.EscapeDataString(CityAutoComplete.Text) + "&maxRows=3"));
            }
        }

        /// <summary>
        /// This is our AsyncCallback for wc.DownloadStringAsync.
        /// If there was city we didn't know about, we add it to the autocomplete.
        /// </summary>
        void AddCities(object sender, DownloadStringCompletedEventArgs e) {
            if (e.Error == null) {
                // Instead of a JSON parser, the response is cut at braces and commas, so each
                // key/value pair becomes its own fragment.
                string[] results = e.Result.Split('{', '}', ',');
                List<string> newCities = new List<string>();
                foreach (string result in results) {
                    
                    // After quotes are removed, the fragment must begin with "name" in any letter
                    // case; a key such as "countryName" starts otherwise and is skipped.
                    if (result.Replace("\"", "").Trim().ToLower().StartsWith("name")) {
                        // Example: the fragment "name":"Boston" becomes name:Boston, and the part
                        // after the first colon gives "Boston".
                        string city = result.Replace("\"", "").Trim().Split(':')[1];
                        // Checking both lists keeps one response from adding a city twice or
                        // repeating a known one.
                        if (!_cities.Contains(city) && !newCities.Contains(city)) {
                            newCities.Add(city);
                        }
                    }
                }
                
                // New names are added through the Dispatcher, on the UI thread, because the
                // collection is bound to the control.
                Dispatcher.BeginInvoke(() => {
                    foreach (var newCity in newCities) {
                        _cities.Add(newCity);
                    }
                });
            }
        }

        private void UseLocation(object sender, RoutedEventArgs e) {
            _watcher.Start();
        }

        /// <summary>
        /// Runs for the first position after UseLocation starts the watcher, and turns that
        /// coordinate into a reverse geocode request.
        /// </summary>
        void NewPosition(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e) {
            //One position is enough: later ones would overwrite what the user types next
            _watcher.Stop();
            //If we have a new position, create a new request and pipe it to geocode
            ReverseGeocodeRequest request = new ReverseGeocodeRequest();
            request.Location = new GeocodeLocation() { Latitude = e.Position.Location.Latitude, Longitude = e.Position.Location.Longitude };

            Credentials credentials = new Credentials();
            credentials.ApplicationId = "YOUR_BING_MAPS_KEY";
            request.Credentials = credentials;

            // The name must be exactly "BasicHttpBinding_IGeocodeService", or the client
            // constructor throws InvalidOperationException while looking up the binding.
            GeocodeServiceClient geocodeService = new GeocodeServiceClient("BasicHttpBinding_IGeocodeService");
            // The event is raised from the client's completion callback with the response or the
            // error of the call.
            geocodeService.ReverseGeocodeCompleted += ShowCity;
            geocodeService.ReverseGeocodeAsync(request);
        }

        void ShowCity(object sender, ReverseGeocodeCompletedEventArgs e) {
            // Error is checked first because reading Result on a failed call rethrows its error;
            // only the first result's locality is used.
            if (e.Error == null && e.Result.Results != null && e.Result.Results.Count > 0)
                CityAutoComplete.Text = e.Result.Results[0].Address.Locality;
        }
    }
}
