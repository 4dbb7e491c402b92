/*
 * Feeds ElleLia's RFID scan method with requests built as XML, after opening a task through the
 * same service, then checks the reply's flag and message, the moves in T_MoveCommand and the
 * counters in T_InTask_QTY and IO_RFID. xUnit makes a new instance for each test, so the
 * constructor's Db.Reset runs before every test and each one starts with no current task and no
 * moves. Rows and WMS locations that Db.Reset does not restore are put back in finally blocks.
 */
using System.Linq;
using RGD.DBUtility;
using SelraLix.WMS;
using Xunit;

namespace SelraLix.Tests
{
    /// <summary>
    /// RFID scans at the station 12010, through ElleLia, with the task that the WMS started.
    /// </summary>
    public class RfidTests
    {
        private readonly ElleLia _service = new ElleLia();

        public RfidTests()
        {
            Db.Reset();
        }

        /// <summary>
        /// Each goods code gets a Location numbered from 1 in scan order, placed just before it:
        /// box A with goods G1 and G2 gives &lt;BoxCode&gt;A&lt;/BoxCode&gt; and
        /// &lt;Location&gt;1&lt;/Location&gt;&lt;GoodsCode&gt;G1&lt;/GoodsCode&gt;&lt;Location&gt;2&lt;/Location&gt;&lt;GoodsCode&gt;G2&lt;/GoodsCode&gt;.
        /// </summary>
        private string Scan(string station, string[] boxes, params string[] goods)
        {
            return _service.RFIDRequestWithReturn("<RFIDRequest><BindingDeviceID>" + station + "</BindingDeviceID><BoxRFID>"
                + string.Concat(boxes.Select(b => "<BoxCode>" + b + "</BoxCode>")) + "</BoxRFID><GoodsRFID>"
                + string.Concat(goods.Select((g, i) => "<Location>" + (i + 1) + "</Location><GoodsCode>" + g + "</GoodsCode>")) + "</GoodsRFID></RFIDRequest>");
        }

        /// <summary>
        /// Every task started here is IN01, so the later stopTask and upload calls name that
        /// number.
        /// </summary>
        private void StartIn(string equipType, int qty)
        {
            _service.startInTask("<PARA><EQUIP_TYPE>" + equipType + "</EQUIP_TYPE><TASK_NO>IN01</TASK_NO><QTY>" + qty + "</QTY></PARA>");
        }

        [Fact]
        public void InTaskSendsAnEmptyBoxUpToTheLocationOfTheWms()
        {
            StartIn("05", 5);
            // Db.Reset leaves this cell null, so the empty string expected at the end shows that
            // the scan cleared it.
            DbHelperSQL.ExecuteSql("update IO_RFID set SOURCE_CELL_CODE='02-02-02'");
            string reply = Scan("12010", new[] { "340050000001" });
            Assert.StartsWith("<RFIDResponse><Flag>1</Flag>", reply);
            // One empty box lowers the count from 5 to 4, and its move goes from the station to
            // the location 02-03-02 with the label K001.
            Assert.Equal(new[] { "1 12010 02-03-02 340050000001 K001 0 False False False" }, Db.Moves());
            Assert.Equal(4, Db.Value("select count from T_InTask_QTY"));
            Assert.Equal("", Db.Value("select SOURCE_CELL_CODE from IO_RFID"));
        }

        [Fact]
        public void InTaskSendsOtherBoxesTo12003AndCountsTheGoods()
        {
            StartIn("01", 10);
            Assert.StartsWith("<RFIDResponse><Flag>1</Flag>", Scan("12010", new[] { "371102010032" }, "G1001", "G1002"));
            // The scanned code 371102010032 lands in the label field and 345610001259 in the box
            // field, and the count falls by the two goods, from 10 to 8, not by the one box.
            Assert.Equal(new[] { "1 12010 12003 345610001259 371102010032 0 False False False" }, Db.Moves());
            Assert.Equal(8, Db.Value("select count from T_InTask_QTY"));
        }

        [Fact]
        public void EachRejectionSendsTheBoxTo12001()
        {
            string[] goods13 = Enumerable.Range(1, 13).Select(i => "G" + i).ToArray();
            string[] freeLocations = { "02-03-02", "02-03-03", "03-02-04", "03-02-05", "03-02-06" };
            // Each case gives its own setup, the boxes and goods to scan and a text that the
            // refusal must contain; the last case uploads "1" for the five locations before its
            // scan, and the finally block uploads "2" for them so that later tests are not
            // affected.
            var cases = new (System.Action start, string[] boxes, string[] goods, string message)[]
            {
                (() => { }, new[] { "345610001259" }, new[] { "G1001" }, "未找到下发的任务"),
                (() => { StartIn("01", 9); _service.stopTask("<PARA><TASK_NO>IN01</TASK_NO></PARA>"); }, new[] { "345610001259" }, new[] { "G1001" }, "入库任务正在停止"),
                (() => StartIn("02", 9), new[] { "345610001259" }, goods13, "设备数量验证失败"),
                (() => StartIn("05", 9), new[] { "340050000001" }, new[] { "G1001" }, "空箱入库时扫到表"),
                (() => StartIn("01", 9), new[] { "345610001259", "340010041716", "345210003548", "340010013624" }, new string[0], "箱数量不为三"),
                (() => StartIn("01", 9), new[] { "345610001259" }, new[] { "G2001" }, "条码G2001不在料箱中"),
                (() => { StartIn("05", 9); foreach (string loc in freeLocations) new uploadStackIODet().Notify("IN01", "1", loc, out _); }, new[] { "340050000001" }, new string[0], "没有空闲库位"),
            };
            try
            {
                foreach (var c in cases)
                {
                    Db.Reset();
                    c.start();
                    string reply = Scan("12010", c.boxes, c.goods);
                    Assert.StartsWith("<RFIDResponse><Flag>0</Flag>", reply);
                    Assert.Contains(c.message, reply);
                    // Every refusal in this list still sends the box away as a single type 3 move
                    // from 12010 to 12001.
                    Assert.StartsWith("3 12010 12001 ", Assert.Single(Db.Moves()));
                }
                // Each case resets the count, so this sees only the last case: its StartIn set 9,
                // and the refused scan must leave it at 9.
                Assert.Equal(9, Db.Value("select count from T_InTask_QTY"));
            }
            finally
            {
                foreach (string loc in freeLocations)
                    new uploadStackIODet().Notify("IN01", "2", loc, out _);
            }
        }

        [Fact]
        public void AnUnknownStationIsRefusedWithoutAMove()
        {
            StartIn("01", 9);
            // Unlike the refusals above, an unknown station gives no move to 12001 at all.
            Assert.StartsWith("<RFIDResponse><Flag>0</Flag><Message>未找到RFID站台99999</Message>", Scan("99999", new[] { "345610001259" }, "G1001"));
            Assert.Empty(Db.Moves());
        }

        [Fact]
        public void OutTaskChecksTheBoxesBeforeTheirGoods()
        {
            _service.startOutTask("<PARA><EQUIP_TYPE>01</EQUIP_TYPE><TASK_NO>OUT01</TASK_NO><PLATFORM_NO>12032</PLATFORM_NO></PARA>");
            // G2001 is accepted with box 340010041716 below, so this refusal rests on the unknown
            // box alone, and here the refused box gets no move.
            string reply = Scan("12010", new[] { "349990000000" }, "G2001");
            Assert.StartsWith("<RFIDResponse><Flag>0</Flag>", reply);
            Assert.Contains("未找到料箱349990000000", reply);
            Assert.Empty(Db.Moves());
            Assert.StartsWith("<RFIDResponse><Flag>1</Flag>", Scan("12010", new[] { "340010041716" }, "G2001"));
            Assert.Equal(new[] { "1 12010 12003 340010041716 340010041716 0 False False True" }, Db.Moves());
        }

        [Fact]
        public void InventoryTaskSetsTheSplitFlagAndNamesTheSourceCell()
        {
            _service.startInventoryTask("<PARA><EQUIP_TYPE>01</EQUIP_TYPE><TASK_NO>INV01</TASK_NO></PARA>");
            // Db.Reset keeps IO_RFID rows, so the second station 12020 is deleted in finally; it
            // shows that only the scanned station's SPLIT_FLAG turns to 1, read in station order
            // as "1 0".
            DbHelperSQL.ExecuteSql("update IO_RFID set SOURCE_CELL_CODE='02-02-03'; insert into IO_RFID (STATION_CODE) values ('12020')");
            try
            {
                Assert.Contains("盘库扫描失败", Scan("12010", new[] { "349990000000" }));
                Assert.Equal("0", Db.Value("select SPLIT_FLAG from IO_RFID where STATION_CODE='12010'"));
                string reply = Scan("12010", new[] { "345610001259" }, "G1001");
                Assert.StartsWith("<RFIDResponse><Flag>1</Flag>", reply);
                Assert.EndsWith("盘库扫描成功，345610001259目的地址为02-02-03", reply);
                Assert.Equal("1 0", string.Join(" ", Db.Rows("select SPLIT_FLAG from IO_RFID order by STATION_CODE").Cast<System.Data.DataRow>().Select(row => row[0])));
                Assert.Empty(Db.Moves());
            }
            finally
            {
                DbHelperSQL.ExecuteSql("delete from IO_RFID where STATION_CODE='12020'");
            }
        }

        [Fact]
        public void ArrangeTaskTakesTheInPathWithoutItsCountChecks()
        {
            _service.startArrangeTask("<PARA><EQUIP_TYPE>02</EQUIP_TYPE><TASK_NO>ARR01</TASK_NO></PARA>");
            Assert.StartsWith("<RFIDResponse><Flag>1</Flag>", Scan("12010", new[] { "345610001259", "340010041716", "345210003548", "340010013624" }));
            // The four codes were scanned out of order but go into the box field sorted and joined
            // by commas, and the label is the first of them, 340010013624; the same four boxes are
            // refused under an in task.
            Assert.Equal(new[] { "1 12010 12003 340010013624,340010041716,345210003548,345610001259 340010013624 0 False False False" }, Db.Moves());
        }

        [Fact]
        public void RfidReadyToReadGivesTheReadFlagOfTheStation()
        {
            DbHelperSQL.ExecuteSql("update IO_RFID set READ_FLAG=2");
            Assert.Equal("2", _service.RFIDReadyToRead("12010"));
            // An unknown station reads as 0, not as an error.
            Assert.Equal("0", _service.RFIDReadyToRead("99999"));
        }
    }
}
