/*
 * Holds the shared string constant City, whose value is its own name.
 */
namespace SimpleWeather.Common.Utility
{
    public class GlobalConstants
    {
        public const string City = "City";
    }
}
