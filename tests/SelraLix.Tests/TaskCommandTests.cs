/*
 * Drives each ElleLia command with XML request text, then checks the reply through Db.Result and
 * the rows left behind through Db.Rows, Db.Value and Db.Moves. Db.Reset in the constructor gives
 * every test the same starting data. The last test hosts the service in MainForm and calls it over
 * HTTP.
 */
using System.Linq;
using System.ServiceModel;
using SelraLix.Common;
using SelraLix.HiveService;
using Xunit;

namespace SelraLix.Tests
{
    public class TaskCommandTests
    {
        /// <summary>
        /// With the conversion shown in RuleTests, 170 gives 02-02-02; 171 appears in the expected
        /// moves as 02-02-03.
        /// </summary>
        private const string Locations = "<LOC_LIST><LOC><LOC_NO>170</LOC_NO></LOC><LOC><LOC_NO>171</LOC_NO></LOC></LOC_LIST>";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh service created
        /// alongside the reset.
        /// </summary>
        private readonly ElleLia _service = new ElleLia();

        public TaskCommandTests()
        {
            Db.Reset();
        }

        [Fact]
        public void StartInTaskMakesItCurrentAndSetsTheInboundQuantity()
        {
            Assert.Equal("1 ", Db.Result(_service.startInTask("<PARA><WH_ID>6000001378</WH_ID><EQUIP_TYPE>01</EQUIP_TYPE><TASK_NO>IN01</TASK_NO><PLATFORM_NO>12003</PLATFORM_NO>"
                + "<IO_WH_SORT_CODE>2</IO_WH_SORT_CODE><SINGLE_STANDARD>12</SINGLE_STANDARD><QTY>24</QTY>" + Locations + "</PARA>")));
            // The whole row is compared in column order, so changing the order or number of
            // T_WareHouse columns breaks this check even when the values are right.
            Assert.Equal("IN01 In 01 RUN 2 12  0", string.Join(" ", Db.Rows("select * from T_WareHouse")[0].ItemArray));
            Assert.Equal(24, Db.Value("select count from T_InTask_QTY"));
            // An In task records the task and its quantity but queues no move.
            Assert.Empty(Db.Moves());
        }

        [Fact]
        public void StartOutTaskSendsEachBoxDownToThePlatformAndSetsIsPast()
        {
            Assert.Equal("1 ", Db.Result(_service.startOutTask("<PARA><WH_ID>6000001378</WH_ID><IO_WH_SORT_CODE>1</IO_WH_SORT_CODE><EQUIP_TYPE>01</EQUIP_TYPE>"
                + "<TASK_NO>OUT01</TASK_NO><PLATFORM_NO>12032</PLATFORM_NO><IS_PAST>1</IS_PAST>" + Locations + "</PARA>")));
            Assert.Equal("OUT01 Out RUN 1", string.Join(" ", Db.Rows("select F_TASK_NO,F_TASK_TYPE,F_TASK_STATUS,F_IO_WH_SORT_CODE from T_WareHouse")[0].ItemArray));
            // Each location gives one move from its converted code down to the platform number
            // named in the request.
            Assert.Equal(new[] { "2 02-02-02 12032   0 False False False", "2 02-02-03 12032   0 False False False" }, Db.Moves());
            // The request names platform 12032, yet the flag is set on the IO_VISION row of
            // station 12030.
            Assert.Equal(true, Db.Value("select IS_PAST from IO_VISION where STATION_CODE='12030'"));
        }

        [Fact]
        public void InventoryBoxInventoryAndArrangeSendEachBoxDownToTheRfidStation()
        {
            string[] replies =
            {
                _service.startInventoryTask("<PARA><WH_ID>6000001378</WH_ID><EQUIP_TYPE>01</EQUIP_TYPE><TASK_NO>INV01</TASK_NO>" + Locations + "</PARA>"),
                _service.startBoxInvTask("<PARA><WH_ID>6000001378</WH_ID><TASK_NO>BOX01</TASK_NO>" + Locations + "</PARA>"),
                _service.startArrangeTask("<PARA><WH_ID>6000001378</WH_ID><EQUIP_TYPE>02</EQUIP_TYPE><TASK_NO>ARR01</TASK_NO><ARRANGE_TYPE>1</ARRANGE_TYPE>"
                    + "<LOC_LIST><LOCATION><LOC_NO>170</LOC_NO></LOCATION><LOCATION><LOC_NO>171</LOC_NO></LOCATION></LOC_LIST></PARA>")
            };
            Assert.All(replies, reply => Assert.Equal("1 ", Db.Result(reply)));
            // Two locations across three commands give six moves, each to station 12010.
            Assert.Equal(6, Db.Moves().Count(move => move.StartsWith("2 02-02-0") && move.Contains(" 12010 ")));
            Assert.Equal("ARR01 Arrange 02 RUN", string.Join(" ", Db.Rows("select F_TASK_NO,F_TASK_TYPE,F_EQUIP_TYPE,F_TASK_STATUS from T_WareHouse")[0].ItemArray));
        }

        [Fact]
        public void StopTaskStopsTheCurrentTaskAndRefusesAnUnknownOne()
        {
            // This request has no WH_ID, yet the task is still stored, with type Inventory.
            _service.startBoxInvTask("<PARA><TASK_NO>BOX02</TASK_NO></PARA>");
            Assert.Equal("Inventory", Db.Value("select F_TASK_TYPE from T_WareHouse"));
            // An unknown task number is refused with that number appended to the message, and the
            // current task stays RUN.
            Assert.Equal("0 未找到任务NONE", Db.Result(_service.stopTask("<PARA><WH_ID>6000001378</WH_ID><TASK_NO>NONE</TASK_NO></PARA>")));
            Assert.Equal("RUN", Db.Value("select F_TASK_STATUS from T_WareHouse"));
            Assert.Equal("1 ", Db.Result(_service.stopTask("<PARA><WH_ID>6000001378</WH_ID><TASK_NO>BOX02</TASK_NO></PARA>")));
            Assert.Equal("STOP", Db.Value("select F_TASK_STATUS from T_WareHouse"));
        }

        [Fact]
        public void PackTaskRecordsTheBox()
        {
            Assert.Equal("1 ", Db.Result(_service.packTask("<PARA><TASK_NO>OUT01</TASK_NO><BOX_BAR_CODE>345610001259</BOX_BAR_CODE></PARA>")));
            Assert.Equal("OUT01 345610001259", string.Join(" ", Db.Rows("select F_TASK_NO,F_BOX_BAR_CODE from T_PackTask")[0].ItemArray));
        }

        [Fact]
        public void GetWhEquipStatusListsTheDevicesOfTheWarehouse()
        {
            string reply = _service.getWhEquipStatus("<PARA><WH_ID>6000001378</WH_ID></PARA>");
            Assert.Equal("1 ", Db.Result(reply));
            // Sequence equality is checked in order, so the reply must list the devices in exactly
            // this order.
            Assert.Equal(new[] { "12010", "12030", "DDJ01", "SSX01" }, System.Xml.Linq.XDocument.Parse(reply).Descendants("DEVICE_NO").Select(e => e.Value));
            Assert.Contains("<CUR_STATUS>0</CUR_STATUS>", reply);
        }

        [Fact]
        public void EachCommandRefusesARequestThatIsNotPara()
        {
            foreach (var command in new System.Func<string, string>[] { _service.getWhEquipStatus, _service.packTask, _service.startInTask, _service.startOutTask,
                _service.startInventoryTask, _service.startBoxInvTask, _service.startArrangeTask, _service.stopTask })
            {
                // Every command gives the same refusal for XML whose root is not PARA, and none of
                // them queues a move.
                Assert.Equal("0 入参错误（格式错误）", Db.Result(command("<DATA><TASK_NO>T1</TASK_NO></DATA>")));
            }
            Assert.Empty(Db.Moves());
        }

        [Fact]
        public void MainFormHostsElleLiaUntilItCloses()
        {
            const string url = "http://127.0.0.1:8733/ElleLia";
            using (MainForm form = new MainForm())
            {
                // Showing the form starts the host, and its first control's text shows the address
                // it listens on.
                form.Show();
                Assert.Contains(url, form.Controls[0].Text);
                // One call: under Mono a second call from the host's own process can go unanswered;
                // the program's callers are other processes.
                using (ElleLiaClient client = new ElleLiaClient(new BasicHttpBinding(), new EndpointAddress(url)))
                {
                    Assert.Equal("1 ", Db.Result(client.getWhEquipStatus("<PARA><WH_ID>6000001378</WH_ID></PARA>")));
                }
                form.Close();
            }
            // After the form closes, a fresh WCFHelper client fails with a communication error, so
            // closing the form stops the host.
            Assert.ThrowsAny<CommunicationException>(() => WCFHelper.Create<HiveService.IElleLia>(url).RFIDReadyToRead("12010"));
        }
    }
}
