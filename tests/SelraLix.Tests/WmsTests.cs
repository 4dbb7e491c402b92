/*
 * Calls Notify on each WMS request class with plain arguments, then checks the bool result and the
 * XML reply read back through Reply. On failure the out text carries the refusal, which is matched
 * by substring. The tests share the data behind these calls with no reset, so a location taken in
 * one test is freed again in a finally block.
 */
using System.Linq;
using SelraLix.WMS;
using Xunit;

namespace SelraLix.Tests
{
    /// <summary>
    /// Each call of src/WMS against the WMS stand-in and its wms-data.xml.
    /// </summary>
    public class WmsTests
    {
        /// <summary>
        /// Base.DeSerialize yields null for text of another shape, so a wrong DATA type shows up as
        /// a NullReferenceException on the next member access.
        /// </summary>
        private static T Reply<T>(string xml)
        {
            return new Base().DeSerialize<T>(xml);
        }

        [Fact]
        public void GetInStackLocationGivesTheFirstFreeLocationOfTheLane()
        {
            // The third argument changes the answer: empty and lane 2 give different locations,
            // and an unknown box is refused with its barcode in the message.
            Assert.True(new getInStackLocation().Notify("T1", "340050000001", "", out string result), result);
            Assert.Equal("02-03-02", Reply<getInStackLocation.DATA>(result).LOC_NO);
            Assert.True(new getInStackLocation().Notify("T1", "340050000001", "2", out result), result);
            Assert.Equal("03-02-04", Reply<getInStackLocation.DATA>(result).LOC_NO);
            Assert.False(new getInStackLocation().Notify("T1", "349990000000", "", out result));
            Assert.Contains("未找到料箱349990000000", result);
        }

        [Fact]
        public void UploadStackIODetTakesAndFreesALocation()
        {
            try
            {
                // Flag 1 takes the location, which lowers lane 1's free count from 2 to 1 and
                // moves lane 1's next free location on to 02-03-03.
                Assert.True(new uploadStackIODet().Notify("T1", "1", "02-03-02", out string result), result);
                new getFreeLocNum().Notify("6000001378", "T1", out result);
                Assert.Equal("1 3", string.Join(" ", Reply<getFreeLocNum.DATA>(result).LANE_LIST.Select(lane => lane.FREE_LOC_NUM)));
                new getInStackLocation().Notify("T1", "340050000001", "1", out result);
                Assert.Equal("02-03-03", Reply<getInStackLocation.DATA>(result).LOC_NO);
                Assert.False(new uploadStackIODet().Notify("T1", "1", "09-01-01", out result));
                // The refusal names the location by a number, not by the code that was sent.
                Assert.Contains("未找到库位1297", result);
            }
            finally
            {
                // Flag 2 frees the location again, so tests that read free counts see the first
                // data whatever order the tests run in.
                new uploadStackIODet().Notify("T1", "2", "02-03-02", out _);
            }
        }

        [Fact]
        public void TaskStartNeedsTheTaskNumber()
        {
            Assert.True(new taskStart().Notify("6000001378", "T1", out string result), result);
            // A null task number is refused, with the missing field named in the message.
            Assert.False(new taskStart().Notify("6000001378", null, out result));
            Assert.Contains("缺少字段TASK_NO", result);
        }

        [Fact]
        public void GetEmptyBoxPosGivesAFreeLocationInTheBoxLane()
        {
            Assert.True(new getEmptyBoxPos().Notify("T1", "03-02-02", out string result), result);
            // Given a box's location, the reply is the same free location that getInStackLocation
            // gave for lane 2.
            Assert.Equal("03-02-04", Reply<getEmptyBoxPos.DATA>(result).LOC_NO);
        }

        [Fact]
        public void GetBoxBarCodeFindsTheBoxOfTheGoods()
        {
            Assert.True(new getBoxBarCode().Notify("T1", "G1002", out string result), result);
            Assert.Equal("345610001259", Reply<getBoxBarCode.DATA>(result).BOX_BAR_CODE);
            // An unknown goods barcode is refused, with the barcode named in the message.
            Assert.False(new getBoxBarCode().Notify("T1", "G9999", out result));
            Assert.Contains("未找到条码G9999", result);
        }

        [Fact]
        public void GetEquipBoxBindGivesTheLocationOfTheBox()
        {
            Assert.True(new getEquipBoxBind().Notify("T1", "G5001", out string result), result);
            Assert.Equal("03-02-02", Reply<getEquipBoxBind.DATA>(result).BOX_LOC_NO);
        }

        [Fact]
        public void GetUserBindListsTheBoundStaff()
        {
            Assert.True(new getUserBind().Notify("T1", "340010013624", out string result), result);
            Assert.Equal(new[] { "G4001 U001 张伟 一号线", "G4002 U002 李娜 二号线" },
                Reply<getUserBind.DATA>(result).BINDS.Select(b => string.Join(" ", b.BAR_CODE, b.USER_NO, b.USER_NAME, b.USER_ADD)));
        }

        [Fact]
        public void GetFreeLocNumCountsByLane()
        {
            Assert.True(new getFreeLocNum().Notify("6000001378", "T1", out string result), result);
            // Lanes are expected in this order, each joined as lane:count; counts of 2 and 3 match
            // the state restored by the finally block above.
            Assert.Equal(new[] { "1:2", "2:3" }, Reply<getFreeLocNum.DATA>(result).LANE_LIST.Select(lane => lane.LANE_NO + ":" + lane.FREE_LOC_NUM));
        }

        [Fact]
        public void GetInOutCheckInfoChecksTheBoxesAndTheirGoods()
        {
            Assert.True(new getInOutCheckInfo().Notify("T1", "02", "02-02-02", "345210003548", "G3001,G3002", out string result), result);
            getInOutCheckInfo.DATA data = Reply<getInOutCheckInfo.DATA>(result);
            // REPICK_ARRAY holds G3001 and G3003 although the request named G3001 and G3002, and
            // REPICK_NUM gives 2.
            Assert.Equal("3 G3001,G3003 2 A003 1 0", string.Join(" ", data.OUT_MODE, data.REPICK_ARRAY, data.REPICK_NUM, data.BOX_LABLE, data.BOX_NUM, data.IS_LASTBOX));
            // Goods that are not in the box cause a refusal that names the barcode.
            Assert.False(new getInOutCheckInfo().Notify("T1", "02", "", "345210003548", "G1001", out result));
            Assert.Contains("条码G1001不在料箱中", result);
        }

        [Fact]
        public void UploadWhExceptionInfoNeedsTheDevice()
        {
            Assert.True(new uploadWhExceptionInfo().Notify("DDJ01", "堆垛机", "过载", "2026-12-13 10:00:00", out string result), result);
            // An empty device number counts as missing, and the refusal names the DEVICE_NO field.
            Assert.False(new uploadWhExceptionInfo().Notify("", "堆垛机", "过载", "2026-12-13 10:00:00", out result));
            Assert.Contains("缺少字段DEVICE_NO", result);
        }
    }
}
