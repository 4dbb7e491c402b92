/*
 * Starts an Out task, then posts camera requests listing position:barcode pairs. It checks the
 * reply XML, the single move queued in Db.Moves and the T_WareHouse last-box fields. Tests write
 * IO_VISION columns directly with DbHelperSQL to set what the station holds before the request.
 */
using RGD.DBUtility;
using Xunit;

namespace SelraLix.Tests
{
    /// <summary>
    /// Camera readings at the station 12030, through ElleLia, during an Out task.
    /// </summary>
    public class VisionTests
    {
        private readonly ElleLia _service = new ElleLia();

        public VisionTests()
        {
            Db.Reset();
        }

        /// <summary>
        /// The IS_PAST value picks the flow: 1 leads to the labelling tests below, 0 to picking and
        /// the other out modes.
        /// </summary>
        private void StartOut(string isPast)
        {
            _service.startOutTask("<PARA><EQUIP_TYPE>01</EQUIP_TYPE><TASK_NO>OUT01</TASK_NO><PLATFORM_NO>12032</PLATFORM_NO><IS_PAST>" + isPast + "</IS_PAST></PARA>");
        }

        private string See(string barcodes)
        {
            // Pairs are position:barcode separated by semicolons, and a trailing semicolon is
            // accepted.
            return _service.VISIONRequestWithReturn("<VisionRequest><DeviceID>12030</DeviceID><Barcodes>" + barcodes + "</Barcodes></VisionRequest>");
        }

        [Fact]
        public void LabellingRecordsEachBoundItemAndPastesItsSlots()
        {
            StartOut("1");
            // The box barcode is written straight into IO_VISION before the camera request is
            // made.
            DbHelperSQL.ExecuteSql("update IO_VISION set BOX_BARCODE='340010013624'");
            Assert.StartsWith("<MVResponse><Flag>1</Flag>", See("1:G4001;3:G4002;"));
            Assert.Equal(new[] { "7 12030 17001 340010013624  5 False False False" }, Db.Moves());
            // Detail rows are read ordered by ID, so they must match the order the pairs were
            // listed in.
            Assert.Equal("G4001 1 U001 一号线 张伟,G4002 3 U002 二号线 李娜", string.Join(",",
                System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataRow>(Db.Rows("select GOODS_BARCODE,GOODS_LOCATION,USER_NO,USER_ADD,USER_NAME from IO_VISION_DETAIL order by ID")),
                    row => string.Join(" ", row.ItemArray))));
        }

        [Fact]
        public void LabellingRefusesABindingTheCameraDidNotSee()
        {
            StartOut("1");
            DbHelperSQL.ExecuteSql("update IO_VISION set BOX_BARCODE='340010013624'");
            // The box has two bound goods but the request names only G4001, so the reply is a
            // refusal and no move is queued.
            Assert.Equal("<MVResponse><Flag>0</Flag><Message>未找到条码</Message></MVResponse>", See("1:G4001"));
            Assert.Empty(Db.Moves());
        }

        [Fact]
        public void PickingPicksTheSeenGoodsOfTheStation()
        {
            StartOut("0");
            // G3002 is seen but not listed in GOODS_BARCODES, while G9999 is listed but not seen;
            // the move still goes out with its True flag.
            DbHelperSQL.ExecuteSql("update IO_VISION set BOX_BARCODE='345210003548',GOODS_BARCODES='G3001,G3003,G9999',IS_PICKUP=true");
            Assert.StartsWith("<MVResponse><Flag>1</Flag>", See("1:G3001;2:G3002;4:G3003"));
            Assert.Equal(new[] { "6 12030 17002 345210003548  9 True False False" }, Db.Moves());
        }

        [Fact]
        public void EachOutModeMovesTheBoxOfTheGoods()
        {
            // Each case resets the data and starts a fresh task, so its barcode group alone
            // decides the target station, the box and the last-box fields.
            var cases = new (string barcodes, string move, string lastBox, int reached)[]
            {
                ("1:G1001;2:G1002", "3 12030 12032 345610001259  0 False False False", null, 0),
                ("1:G2001", "3 12030 12002 340010041716  0 False False False", "340010041716", 1),
                ("1:G3001;2:G3002;3:G3003", "6 12030 17002 345210003548  5 True False False", "345210003548", 0),
                ("2:G4002;1:G4001", "7 12030 17001 340010013624  3 False False False", "340010013624", 0),
                ("2:G5001", "7 12030 17001 340010013318  2 False True False", "340010013318", 0),
                ("1:G6001;2:G6002", "7 12030 17001 340060005874  1 True False False", "340060005874", 1),
            };
            foreach (var c in cases)
            {
                Db.Reset();
                StartOut("0");
                Assert.StartsWith("<MVResponse><Flag>1</Flag>", See(c.barcodes));
                Assert.Equal(new[] { c.move }, Db.Moves());
                // A null lastBox means the field stays empty, and the reached flag is compared as
                // an int.
                Assert.Equal(c.lastBox ?? "", Db.Value("select F_LASTBOX_BARCODE from T_WareHouse").ToString());
                Assert.Equal(c.reached, Db.Value("select F_LASTBOX_REACH_FLAG from T_WareHouse"));
            }
        }

        [Fact]
        public void ErrorCodesAndEmptyRequestsAreRefused()
        {
            // With no task started, the refusal comes in an RFIDResponse element rather than
            // MVResponse.
            Assert.Equal("<RFIDResponse><Flag>0</Flag><Message>任务验证失败：未找到下发的任务。</Message></RFIDResponse>", See("1:G1001"));
            StartOut("0");
            Assert.Equal("<MVResponse><Flag>0</Flag><Message>类型不符</Message></MVResponse>", See("0:000000"));
            Assert.Equal("<MVResponse><Flag>0</Flag><Message>识别超时</Message></MVResponse>", See("0:111111"));
            Assert.Equal("<VisionResponse><Flag>0</Flag><Message>VisionRequest不能为空</Message></VisionResponse>", _service.VISIONRequestWithReturn(""));
            Assert.StartsWith("<MVResponse><Flag>0</Flag>", See("1:G9999"));
            Assert.Empty(Db.Moves());
        }

        [Fact]
        public void ReadFlagOfTheStation()
        {
            // Update_IO_Vision returns 1 for a known station and 0 for an unknown one, and
            // ReadyToHandleVision reads back the stored value, or 0 for an unknown station.
            Assert.Equal(1, _service.Update_IO_Vision("12030", 2));
            Assert.Equal(2, _service.ReadyToHandleVision("12030"));
            Assert.Equal(0, _service.Update_IO_Vision("99999", 2));
            Assert.Equal(0, _service.ReadyToHandleVision("99999"));
        }
    }
}
