using ShewhartControlChart.Database.Controller;
using Xunit;

namespace ShewhartControlChart.Tests
{
    public class FirstSetControllerTests
    {
        private readonly FirstSetController _controller = new FirstSetController(null);

        [Fact]
        public void QLimitsLieAroundTheResult()
        {
            Assert.InRange(100.0, _controller.Qlcl(100, 15), _controller.Qucl(100, 15));
            Assert.Equal(100, _controller.Qavg(100));
            Assert.Equal(200 - _controller.Qucl(100, 15), _controller.Qlcl(100, 15), 9);
        }

        [Fact]
        public void RCentreLineLiesBetweenTheRLimits()
        {
            Assert.InRange(_controller.Ravg(100, 15), _controller.Rlcl(), _controller.Rucl(100, 15));
        }
    }
}
