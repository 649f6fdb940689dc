/*
 * Converts whole-degree temperatures with integer arithmetic, truncating toward zero: FromFtoC(33)
 * gives 0.
 */
namespace SimpleWeather.Common.Utility
{
    public static class TempConverter
    {
        public static int FromCtoF(int C)
        {
            return C * 9 / 5 + 32;
        }

        public static int FromFtoC(int F)
        {
            return (F - 32) * 5 / 9;
        }

    }
}
