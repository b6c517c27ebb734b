using NORROTIX;
using Xunit;

namespace Game.Tests
{
    public class SdkDefineTests
    {
        [Fact]
        public void ReportIntervalIsThirtySeconds()
        {
            Assert.Equal(30, SdkDefine.ReportIntervalTimes);
        }
    }
}
