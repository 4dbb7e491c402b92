using SelraLix.WMS;
using Xunit;

namespace SelraLix.Tests
{
    public class WmsTests
    {
        [Fact]
        public void GetBoxBarCode()
        {
            Assert.True(new getBoxBarCode().Notify("T1", "G1001", out string result), result);
        }
    }
}
