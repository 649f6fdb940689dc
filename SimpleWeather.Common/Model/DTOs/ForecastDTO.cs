/*
 * Plain field holder that WeatherMapper fills from each forecast_conditions element.
 */
namespace SimpleWeather.Common.Model.DTOs
{
    public class ForecastDTO
    {
        public string Day;
        public int Low;
        public int High;
        public string ImageUrl;
        public string Condition;
    }
}
