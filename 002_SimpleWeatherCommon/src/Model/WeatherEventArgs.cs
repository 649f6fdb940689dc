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
        /// Defaults to true; only the parse-failure path sets it false, with both lists null.
        /// </summary>
        public bool AbleToFindCity = true;
    }
}
