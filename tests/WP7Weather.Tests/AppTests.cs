using Xunit;

namespace WP7Weather.Tests
{
    public class AppTests
    {
        [Fact]
        public void LocationIsEnabledUntilSwitchedOff()
        {
            Assert.True(Settings.IsLocationEnabled());
            Settings.SetLocationEnabled(false);
            Assert.False(Settings.IsLocationEnabled());
            Settings.SetLocationEnabled(true);
            Assert.True(Settings.IsLocationEnabled());
        }

    }
}
