/*
 * Displays the current city's weather and registers the background tile task. OnNavigatedTo takes
 * the city from the shared App.ViewModel, or else from the saved City setting, and goes to Cities
 * when both are empty. Otherwise it hooks ShowWeather to a new WeatherMapper, replays the cache
 * while the view model holds no data, then requests live weather. ShowWeather draws each reply,
 * and a live "not found" sends the user to Cities.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Scheduler;
using SimpleWeather.Common.Model;
using SimpleWeather.Common.Utility;

namespace WP7Weather
{
    /// <summary>
    /// Shows the weather of the chosen city, or opens Cities when no city is saved.
    /// </summary>
    public partial class MainPage : PhoneApplicationPage
    {
        private const string AgentTaskName = "SimpleWeatherTileUpdater";
        private bool replayingCache;

        public MainPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The view model's city wins; the saved setting is read only when the view model's
            // city is empty, such as on first start.
            if (string.IsNullOrEmpty(App.ViewModel.CurrentCity))
                App.ViewModel.CurrentCity = Settings.GetSetting(GlobalConstants.City);
            string city = App.ViewModel.CurrentCity;
            if (string.IsNullOrEmpty(city))
            {
                NavigationService.Navigate(new Uri("/Cities.xaml", UriKind.Relative));
                return;
            }

            PageTitle.Text = city;
            var mapper = new WeatherMapper();
            mapper.GetWeatherCompleted += ShowWeather;
            if (!App.ViewModel.IsDataLoaded)
            {
                // The flag is true only while BeginGetWeatherCached runs, so ShowWeather treats
                // only replies raised inside that call as cached.
                replayingCache = true;
                mapper.BeginGetWeatherCached();
                replayingCache = false;
            }
            // The live request is made every time, even after a cached replay, so the fresh reply
            // redraws whatever the cache showed.
            mapper.BeginGetWeather(city);
        }

        private void ShowWeather(object sender, WeatherEventArgs e)
        {
            if (!e.AbleToFindCity)
            {
                // A cached "not found" may be another city's: the live reply decides. A failed
                // download says nothing of the city: what is shown stays.
                if (replayingCache || e.Error != null)
                    return;
                MessageBox.Show("Sorry, we couldn't find the weather for " + PageTitle.Text + ". Please choose another city.");
                NavigationService.Navigate(new Uri("/Cities.xaml", UriKind.Relative));
                return;
            }

            TemperatureText.Text = string.Format("{0}°C", e.CurrentConditions.TemperatureC);
            CurrentConditionText.Text = e.CurrentConditions.Condition;
            HumidityText.Text = e.CurrentConditions.Humidity;
            WindText.Text = e.CurrentConditions.Wind;

            // Cleared first because one navigation can draw twice, cache then live, and the days
            // would otherwise pile up.
            ForecastPanel.Children.Clear();
            foreach (var forecastDay in e.ForecastConditions)
            {
                var day = new ForecastDay();
                day.ConditionText.Text = forecastDay.Day + ": " + forecastDay.Condition;
                day.HighText.Text = string.Format("High: {0}°C", TempConverter.FromFtoC(forecastDay.High));
                day.LowText.Text = string.Format("Low: {0}°C", TempConverter.FromFtoC(forecastDay.Low));
                ForecastPanel.Children.Add(day);
            }
            // Set only after a found city, so later visits skip the cached replay.
            App.ViewModel.IsDataLoaded = true;

            // The background agent keeps the tile's weather up to date.
            if (ScheduledActionService.Find(AgentTaskName) == null)
            {
                // Find guards Add because this runs after every shown reply; the task is
                // registered once under AgentTaskName.
                var task = new PeriodicTask(AgentTaskName);
                task.Description = "Shows the weather of your city on the tile.";
                ScheduledActionService.Add(task);
            }
        }

        private void ChangeCityClick(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Cities.xaml", UriKind.Relative));
        }

        private void PrivacyClick(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/PrivacyInfo.xaml", UriKind.Relative));
        }
    }
}
