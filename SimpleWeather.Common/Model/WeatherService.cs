/*
 * Starts an asynchronous download of the weather XML for a city by filling the city into the query
 * URI, then forwards the WebClient's completion arguments unchanged through FetchWeatherCompleted.
 */
using System;
using System.Net;

namespace SimpleWeather.Common.Model
{
    public class WeatherService
    {
        public const string GoogleUri = "http://www.google.com/ig/api?weather={0}";

        public event EventHandler<DownloadStringCompletedEventArgs> FetchWeatherCompleted;

        public void BeginFetchWeather(string city)
        {
            // A new WebClient per call, so concurrent fetches share no client.
            var client = new WebClient();
            client.DownloadStringCompleted+=ClientDownloadStringCompleted;
            var uri = new Uri(string.Format(GoogleUri, city));
            client.DownloadStringAsync(uri);
        }

        /// <summary>
        /// Failed downloads are passed on too: subscribers read e.Error.
        /// </summary>
        private void ClientDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (FetchWeatherCompleted != null)
            {
                FetchWeatherCompleted(this, e);
            }
        }
    }
}
