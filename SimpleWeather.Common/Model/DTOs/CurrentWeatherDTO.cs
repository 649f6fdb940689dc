/*
 * Plain field holder that WeatherMapper fills from one current_conditions XML element.
 */
namespace SimpleWeather.Common.Model.DTOs
{
    public class CurrentWeatherDTO
    {
        public string Humidity;
        public string ImageUrl;
        public int TemperatureC;
        public int TemperatureF;
        public string Wind;
        public string Condition;
    }
}
