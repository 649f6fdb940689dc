using System;
using System.Collections.Generic;
using SimpleWeather.Common.Model.DTOs;

namespace SimpleWeather.Common.Model
{
    public class WeatherEventArgs : EventArgs
    {
        public CurrentWeatherDTO CurrentConditions;
        public List<ForecastDTO> ForecastConditions;
        /// <summary>
        /// Defaults to true; the parse-failure and failed-download paths set it false, with both lists null.
        /// </summary>
        public bool AbleToFindCity = true;
        /// <summary>
        /// The download's error when the request failed.
        /// </summary>
        public Exception Error;
    }
}
