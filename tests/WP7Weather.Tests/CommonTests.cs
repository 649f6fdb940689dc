/*
 * Tests WeatherMapper and TempConverter inside the test process. The fixture's stub server answers
 * the mapper's web requests through the default HttpClient proxy that the fixture sets, and the
 * mapper keeps its last reply in the isolated store as LastWeather.xml.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading.Tasks;
using SimpleWeather.Common.Model;
using SimpleWeather.Common.Utility;
using Xunit;

namespace WP7Weather.Tests
{
    public class CommonTests : IClassFixture<WebServices>
    {
        /// <summary>
        /// The handler is subscribed before begin runs, so an event raised during the call is still
        /// caught; TrySetResult keeps only the first result, and the assert fails if none arrives
        /// within 30 seconds.
        /// </summary>
        private static WeatherEventArgs Weather(Action<WeatherMapper> begin)
        {
            var mapper = new WeatherMapper();
            var completed = new TaskCompletionSource<WeatherEventArgs>();
            mapper.GetWeatherCompleted += (sender, e) => completed.TrySetResult(e);
            begin(mapper);
            Assert.True(completed.Task.Wait(TimeSpan.FromSeconds(30)));
            return completed.Task.Result;
        }

        [Fact]
        public void WeatherForACityIsParsedCachedAndReplayed()
        {
            string days = string.Join(" ", Enumerable.Range(0, 4).Select(i => DateTime.Today.AddDays(i).ToString("ddd")));
            // Array elements are evaluated in order, so the live lookup writes LastWeather.xml
            // before the cached call replays it, and both must give the same values.
            foreach (var e in new[] { Weather(m => m.BeginGetWeather("New York")), Weather(m => m.BeginGetWeatherCached()) })
            {
                var now = e.CurrentConditions;
                Assert.True(e.AbleToFindCity);
                Assert.Equal("46°F 8°C Partly Cloudy, Humidity: 60%, Wind: NW at 9 mph, http://www.google.com/ig/images/weather/partly_cloudy.png",
                    string.Format("{0}°F {1}°C {2}, {3}, {4}, {5}", now.TemperatureF, now.TemperatureC, now.Condition, now.Humidity, now.Wind, now.ImageUrl));
                Assert.Equal("50/38 Sunny, 48/37 Mostly Cloudy, 43/32 Rain, 40/30 Snow", string.Join(", ", e.ForecastConditions.Select(f => f.High + "/" + f.Low + " " + f.Condition)));
                Assert.Equal(days, string.Join(" ", e.ForecastConditions.Select(f => f.Day)));
            }
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var reader = new StreamReader(store.OpenFile("LastWeather.xml", FileMode.Open)))
                Assert.Contains("<city data=\"New York\" />", reader.ReadToEnd());
        }

        [Fact]
        public void AnUnknownCityIsReported()
        {
            var e = Weather(m => m.BeginGetWeather("Atlantis"));
            Assert.False(e.AbleToFindCity);
            Assert.Null(e.CurrentConditions);
            Assert.Null(e.ForecastConditions);
        }

        [Fact]
        public void AMalformedReplyIsReportedAsAnUnknownCity()
        {
            // Leaves XML with unclosed elements in the cache, which the replay must report as an
            // unknown city.
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writer = new StreamWriter(store.OpenFile("LastWeather.xml", FileMode.Create)))
                writer.Write("<xml_api_reply><weather>");
            Assert.False(Weather(m => m.BeginGetWeatherCached()).AbleToFindCity);
        }

        [Fact]
        public void TempConverterTruncatesTowardZero()
        {
            // For 0°F, (0 - 32) × 5 / 9 = -17.8 is expected as -17, which is truncation toward
            // zero rather than -18.
            Assert.Equal(21, TempConverter.FromFtoC(70));
            Assert.Equal(-17, TempConverter.FromFtoC(0));
            Assert.Equal(-40, TempConverter.FromFtoC(-40));
            // The expected 31 for -1°C matches -1 × 9 / 5 being truncated to -1 before 32 is
            // added; the exact value would be 30.2.
            Assert.Equal(69, TempConverter.FromCtoF(21));
            Assert.Equal(31, TempConverter.FromCtoF(-1));
        }
    }
}
