/*
 * End-to-end tests that run the built Emulator as its own process for each phone session, type
 * text commands on its standard input and check the pages it prints. The shared WebServices
 * fixture starts the stub server once, and its URL is passed to each emulator as http_proxy so
 * that weather and location lookups reach the stub. A phone's storage is a temp directory given as
 * XDG_DATA_HOME, so a second run with the same directory shows what the app kept between starts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace WP7Weather.Tests
{
    public class AppTests : IClassFixture<WebServices>
    {
        private const string Seattle = "47.6,-122.3";
        /// <summary>
        /// Changing this in one test reaches no other test, because xUnit builds a new instance for
        /// each test.
        /// </summary>
        private string proxy;

        public AppTests(WebServices services)
        {
            proxy = services.Url;
        }

        /// <summary>
        /// Runs the built Emulator on the phone whose storage is in home and types the commands;
        /// returns the pages it printed, the start page first.
        /// </summary>
        private string[] Emulator(string home, string location, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", WebServices.Built("Emulator")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["XDG_DATA_HOME"] = home;
            start.Environment["http_proxy"] = proxy;
            // Without this the emulator would inherit the test process's PHONE_LOCATION, so a null
            // location gives a phone with no position.
            start.Environment.Remove("PHONE_LOCATION");
            if (location != null)
                start.Environment["PHONE_LOCATION"] = location;
            using (var process = Process.Start(start))
            {
                // The trailing quit ends the session, and closing stdin lets ReadToEnd return.
                process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                // Each page is introduced by "== ", so pages[0] is the empty text before the first
                // marker, the start page is pages[1], and each later entry follows one command;
                // output with no marker makes IndexOf -1 and Substring throw.
                return output.Substring(output.IndexOf("== ")).Split("== ");
            }
        }

        private static string NewPhone()
        {
            return Directory.CreateTempSubdirectory("phone").FullName;
        }

        [Fact]
        public void FirstStartPicksACityAndTheNextStartShowsItsWeather()
        {
            string phone = NewPhone();
            // Submit on an empty box stays on Cities, Sea and Tac each list their suggestion, and
            // pages[6] is MainPage after the final Submit.
            var pages = Emulator(phone, null, "tap Submit", "type CityAutoComplete Sea", "type CityAutoComplete Tac", "type CityAutoComplete Seattle", "tap Submit");
            Assert.StartsWith("Cities", pages[1]);
            Assert.StartsWith("Cities", pages[2]);
            Assert.Contains("\n  Seattle\n", pages[3]);
            Assert.Contains("\n  Tacoma\n", pages[4]);
            string weather = "MainPage ==\nWEATHER\nSeattle\n11°C\nCloudy\nHumidity: 80%\nWind: S at 7 mph\n";
            Assert.StartsWith(weather, pages[6]);
            Assert.Equal(4, pages[6].Split("High: ").Length - 1);
            Assert.Contains("Rain\nHigh: 12°C\nLow: 6°C\n", pages[6]);
            // A second run on the same phone with no commands opens on Seattle's weather, so the
            // city was stored.
            Assert.StartsWith(weather, Emulator(phone, null)[1]);
        }

        [Fact]
        public void AnUnknownCityIsToldAndCitiesOpens()
        {
            var pages = Emulator(NewPhone(), null, "type CityAutoComplete Atlantis", "tap Submit");
            Assert.EndsWith("MessageBox: Sorry, we couldn't find the weather for Atlantis. Please choose another city.\n", pages[2]);
            Assert.StartsWith("Cities", pages[3]);
        }

        [Fact]
        public void PrivacySwitchHidesUseMyLocation()
        {
            // pages[4] to pages[7] are Privacy before and after the switch, MainPage after Return,
            // then Cities without the button.
            var pages = Emulator(NewPhone(), Seattle, "type CityAutoComplete Seattle", "tap Submit", "tap Privacy", "tap LocationSwitch", "tap Return", "tap Change city");
            Assert.Contains("[Use my location]", pages[1]);
            Assert.Contains("Use my location: On", pages[4]);
            Assert.Contains("Use my location: Off", pages[5]);
            Assert.StartsWith("MainPage", pages[6]);
            Assert.DoesNotContain("[Use my location]", pages[7]);
        }

        [Fact]
        public void UseMyLocationFindsTheTown()
        {
            Assert.Contains("CityAutoComplete: Seattle\n", Emulator(NewPhone(), Seattle, "tap Use my location")[2]);
            Assert.DoesNotContain("[Use my location]", Emulator(NewPhone(), null)[1]);
        }

        [Fact]
        public void TheAgentPutsTheWeatherOnTheTile()
        {
            // Agent output is added to the page on screen rather than printed as a new page, so
            // pages[1] is the start page and pages[4] is MainPage.
            var pages = Emulator(NewPhone(), null, "agent", "type CityAutoComplete Seattle", "tap Submit", "agent");
            Assert.EndsWith("No background task is scheduled.\n", pages[1]);
            var highLow = new[] { "12/6", "11/5", "13/7", "15/7" };
            // Each line starts with the first letter of the day name for today plus i, so i = 0 on
            // a Monday gives "M: 12/6°C".
            Assert.EndsWith("Tile: 11°C, Cloudy\n" + string.Concat(Enumerable.Range(0, 4).Select(i => DateTime.Today.AddDays(i).ToString("ddd")[0] + ": " + highLow[i] + "°C\n")), pages[4]);
        }

        [Fact]
        public void TheAgentCompletesWhenNoWeatherComes()
        {
            var pages = Emulator(NewPhone(), null, "type CityAutoComplete Seattle", "tap Submit", "tap Change city", "type CityAutoComplete Atlantis", "tap Submit", "agent");
            Assert.EndsWith("[Submit]\n", pages[6]);
            Assert.StartsWith("Cities", pages[7]);
            string phone = NewPhone();
            Emulator(phone, null, "type CityAutoComplete Seattle", "tap Submit");
            // Nothing listens behind loopback port 1, so the agent gets no weather and adds
            // nothing after MainPage's last button.
            proxy = "http://127.0.0.1:1";
            Assert.EndsWith("[Privacy]\n", Emulator(phone, null, "agent")[1]);
        }

        [Fact]
        public void LocationIsEnabledUntilSwitchedOff()
        {
            // Runs against the test process's own store and sets the value back to true at the
            // end.
            Assert.True(Settings.IsLocationEnabled());
            Settings.SetLocationEnabled(false);
            Assert.False(Settings.IsLocationEnabled());
            Settings.SetLocationEnabled(true);
            Assert.True(Settings.IsLocationEnabled());
        }
    }
}
