/*
 * Background agent that reads the saved city, starts an asynchronous weather lookup, and when it
 * finishes writes current conditions and a short forecast to every active tile before ending the
 * agent.
 */
using System;
using Microsoft.Phone.Scheduler;
using Microsoft.Phone.Shell;
using SimpleWeather.Common.Model;
using SimpleWeather.Common.Utility;
using System.IO.IsolatedStorage;


namespace SimpleWeather.Agent
{
    public class TaskScheduler : ScheduledTaskAgent
    {
        protected override void OnInvoke(ScheduledTask task)
        {
            WeatherMapper wMapper = new WeatherMapper();
            wMapper.GetWeatherCompleted += UpdateTileWithCurrentWeather;
            // OnInvoke returns before any weather arrives; completion is signalled from the
            // handler instead.
            wMapper.BeginGetWeather(IsolatedStorageSettings.ApplicationSettings[GlobalConstants.City].ToString());
        }

        private void UpdateTileWithCurrentWeather(object sender, WeatherEventArgs e)
        {
            // No weather came (unknown city or failed download): the tile stays as it is.
            if (!e.AbleToFindCity)
            {
                NotifyComplete();
                return;
            }
            StandardTileData tileData = new StandardTileData();
            // Current temperature is shown as-is, while forecast highs and lows are converted from
            // Fahrenheit.
            tileData.Title = string.Format("{0}°C, {1}", e.CurrentConditions.TemperatureC, e.CurrentConditions.Condition);
            tileData.BackTitle = string.Empty;
            
            string forecast = string.Empty;
            foreach(var forecastDay in e.ForecastConditions)
				{
					// Each day's name is cut to one letter, e.g. "Monday" gives "M", with one line
					// per day.
					forecast += string.Format("{0}: {1}/{2}°C{3}", forecastDay.Day.Substring(0,1), TempConverter.FromFtoC(forecastDay.High), TempConverter.FromFtoC(forecastDay.Low), Environment.NewLine);
				}
            tileData.BackContent = forecast;

            // All of the app's active tiles receive identical data.
            foreach (var tile in ShellTile.ActiveTiles)
                tile.Update(tileData);

            // Reached on both paths, so the agent always reports completion.
            NotifyComplete();
        }
    }
}
