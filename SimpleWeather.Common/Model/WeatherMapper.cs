/*
 * Turns the weather service's XML reply into DTOs and raises GetWeatherCompleted with them.
 * BeginGetWeather downloads through a new WeatherService, saves a successful reply to one
 * isolated-storage file, then parses it. BeginGetWeatherCached parses that saved file without any
 * network call. Both paths share ReturnConditionsFromXml, which reports results or an unknown city
 * through the same event.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using SimpleWeather.Common.Model.DTOs;

namespace SimpleWeather.Common.Model
{
    public class WeatherMapper
    {
        /// <summary>
        /// One file shared by both paths: each successful download replaces it, and
        /// BeginGetWeatherCached reads it back.
        /// </summary>
        private const string Filename = "LastWeather.xml";

        public event EventHandler<WeatherEventArgs> GetWeatherCompleted;

        /// <summary>
        /// Raises the event synchronously from the saved reply; when no file exists, no event is
        /// raised at all.
        /// </summary>
        public void BeginGetWeatherCached()
        {
            var xml = string.Empty;
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isf.FileExists(Filename))
                {
                    using (var isfStream = isf.OpenFile(Filename, FileMode.OpenOrCreate))
                    using(var reader = new StreamReader(isfStream))
                    {
                        xml = reader.ReadToEnd();
                    }
                    ReturnConditionsFromXml(xml);
                }
            }
        }

        /// <summary>
        /// Each call builds and subscribes to its own WeatherService, so overlapping requests
        /// report separately; the result arrives later through WsFetchWeatherCompleted.
        /// </summary>
        public void BeginGetWeather(string city)
        {
            var ws = new WeatherService();
            ws.FetchWeatherCompleted += WsFetchWeatherCompleted;
            ws.BeginFetchWeather(city);
        }

        private void WsFetchWeatherCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed download is passed on as it is, and the last cached reply is kept.
            if (e.Error != null)
            {
                var weatherEventArgs = new WeatherEventArgs();
                weatherEventArgs.AbleToFindCity = false;
                weatherEventArgs.Error = e.Error;
                if (GetWeatherCompleted != null)
                {
                    GetWeatherCompleted(this, weatherEventArgs);
                }
                return;
            }
            string xml = e.Result;

            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isf.FileExists(Filename))
                {
                    // Deleting first makes OpenOrCreate start empty, so a shorter reply cannot
                    // keep the tail of a longer earlier one.
                    isf.DeleteFile(Filename);
                }
                using (var isfStream = isf.OpenFile(Filename, FileMode.OpenOrCreate))
                using (var writer = new StreamWriter(isfStream))
                {
                    writer.Write(xml);
                }
            }
            // The save comes before parsing, so even a reply that fails to parse becomes the
            // cached one.
            ReturnConditionsFromXml(xml);
        }

        private void ReturnConditionsFromXml(string xml)
        {
            var args = new WeatherEventArgs();
            var list = new List<ForecastDTO>();
            try
            {
                // Malformed XML throws here and is treated as an unknown city.
                XDocument xdoc = XDocument.Parse(xml);
                // With no current_conditions element, current is null and GetData throws reading
                // from it, which the catch reports as an unknown city.
                XElement current = (from c in xdoc.Descendants("current_conditions") select c).FirstOrDefault();
                args.CurrentConditions = ParseCurrentWeather(current);
                IEnumerable<XElement> forecasts = from f in xdoc.Descendants("forecast_conditions") select f;
                // Forecasts keep document order; with none found the list is empty, not null.
                foreach (XElement forecast in forecasts)
                {
                    list.Add(ParseForecastWeather(forecast));

                }
                args.ForecastConditions = list;
            }
            catch (Exception)
            {
                // A fresh args object is raised so anything partly filled in the try is dropped.
                var weatherEventArgs = new WeatherEventArgs();
                weatherEventArgs.ForecastConditions = null;
                weatherEventArgs.CurrentConditions = null;
                weatherEventArgs.AbleToFindCity = false;
                GetWeatherCompleted(this, weatherEventArgs);
                return;
            }

            // Raised outside the try, so a subscriber's exception is not taken for an unknown city.
            if (GetWeatherCompleted != null)
            {
                GetWeatherCompleted(this, args);
            }
        }

        private ForecastDTO ParseForecastWeather(XElement forecast)
        {
            var f = new ForecastDTO();
            // A missing or non-numeric value leaves the field at 0, since TryParse writes 0 on
            // failure.
            int.TryParse(GetData(forecast, "high"), out f.High);
            int.TryParse(GetData(forecast, "low"), out f.Low);
            f.Day = GetData(forecast, "day_of_week");
            f.ImageUrl = GetGoogleImageUrl(GetData(forecast, "icon"));
            f.Condition = GetData(forecast, "condition");
            return f;
        }

        /// <summary>
        /// Prefixes the host and swaps every "gif" in the path for "png", so "/x/sunny.gif" becomes
        /// the host plus "/x/sunny.png"; an empty icon yields just the host.
        /// </summary>
        private string GetGoogleImageUrl(string s)
        {
            return "http://www.google.com"+ s.Replace("gif", "png");
        }

        private CurrentWeatherDTO ParseCurrentWeather(XElement current)
        {
            var c = new CurrentWeatherDTO();
            c.Condition = GetData(current, "condition");
            c.Humidity = GetData(current, "humidity");
            c.ImageUrl = GetGoogleImageUrl(GetData(current, "icon"));
            c.Wind = GetData(current, "wind_condition");

            int.TryParse(GetData(current, "temp_f"), out c.TemperatureF);
            int.TryParse(GetData(current, "temp_c"), out c.TemperatureC);

            return c;
        }

        /// <summary>
        /// Reads the data attribute of the first descendant named node at any depth; a missing
        /// element or attribute gives an empty string, never null.
        /// </summary>
        private string GetData(XElement parent, string node)
        {
            string result = string.Empty;
            var descendant = parent.Descendants(node).FirstOrDefault();
            if (descendant != null)
            {
                var data = descendant.Attribute("data");
                if (data != null)
                {
                    result = data.Value;
                }
            }
            return result;
        }
    }
}
