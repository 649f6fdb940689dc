using SimpleWeather.Common.Utility;
using Xunit;

namespace WP7Weather.Tests
{
    public class CommonTests
    {
        [Fact]
        public void TempConverterTruncatesTowardZero()
        {
            Assert.Equal(21, TempConverter.FromFtoC(70));
            Assert.Equal(-17, TempConverter.FromFtoC(0));
            Assert.Equal(-40, TempConverter.FromFtoC(-40));
            Assert.Equal(69, TempConverter.FromCtoF(21));
            Assert.Equal(31, TempConverter.FromCtoF(-1));
        }
    }
}
