// Stand-in for the warehouse management system (WMS): the ten web methods that SelraLix calls,
// each answered from wms-data.xml and from what the uploads changed since the start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Xml.Linq;

namespace WMSStub
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class WMSService
    {
        private readonly XElement _data;

        public WMSService(XElement data)
        {
            _data = data;
        }

        /// <summary>
        /// The first free location, in the lane LANE_NO when it is given.
        /// </summary>
        [WebMethod]
        public string getInStackLocation(string xml)
        {
            return Reply(xml, para =>
            {
                foreach (string code in Need(para, "PALLET_CODE").Split(','))
                    Box(code);
                string lane = (string)para.Element("LANE_NO");
                return new[] { new XElement("LOC_NO", FreeLocation(loc => string.IsNullOrEmpty(lane) || (string)loc.Attribute("LANE") == lane)) };
            });
        }

        /// <summary>
        /// IO_FLAG 1 (in) takes the location, any other frees it.
        /// </summary>
        [WebMethod]
        public string uploadStackIODet(string xml)
        {
            return Reply(xml, para =>
            {
                string flag = Need(para, "IO_FLAG");
                Location(Need(para, "LOC_NO")).SetAttributeValue("FREE", flag == "1" ? "0" : "1");
                return new XElement[0];
            });
        }

        [WebMethod]
        public string taskStart(string xml)
        {
            return Reply(xml, para =>
            {
                Console.WriteLine("task {0} started", Need(para, "TASK_NO"));
                return new XElement[0];
            });
        }

        /// <summary>
        /// The first free location in the lane of BOX_LOC_NO.
        /// </summary>
        [WebMethod]
        public string getEmptyBoxPos(string xml)
        {
            return Reply(xml, para =>
            {
                string lane = (string)Location(Need(para, "BOX_LOC_NO")).Attribute("LANE");
                return new[] { new XElement("LOC_NO", FreeLocation(loc => (string)loc.Attribute("LANE") == lane)) };
            });
        }

        /// <summary>
        /// The box that holds the goods barcode.
        /// </summary>
        [WebMethod]
        public string getBoxBarCode(string xml)
        {
            return Reply(xml, para => new[] { new XElement("BOX_BAR_CODE", (string)BoxOf(Need(para, "BAR_CODE")).Attribute("CODE")) });
        }

        /// <summary>
        /// The location of the box that the goods barcode is bound to.
        /// </summary>
        [WebMethod]
        public string getEquipBoxBind(string xml)
        {
            return Reply(xml, para => new[] { new XElement("BOX_LOC_NO", (string)BoxOf(Need(para, "BAR_CODE")).Attribute("LOC")) });
        }

        /// <summary>
        /// The staff bound to the goods of the box.
        /// </summary>
        [WebMethod]
        public string getUserBind(string xml)
        {
            return Reply(xml, para => new[] { new XElement("BINDS",
                Box(Need(para, "BOX_BAR_CODE")).Elements("GOODS").Where(g => g.Attribute("USER_NO") != null).Select(g => new XElement("BIND",
                    new XElement("BAR_CODE", (string)g.Attribute("BAR_CODE")), new XElement("USER_NO", (string)g.Attribute("USER_NO")),
                    new XElement("USER_NAME", (string)g.Attribute("USER_NAME")), new XElement("USER_ADD", (string)g.Attribute("USER_ADD"))))) });
        }

        /// <summary>
        /// The number of free locations of each lane.
        /// </summary>
        [WebMethod]
        public string getFreeLocNum(string xml)
        {
            return Reply(xml, para => new[] { new XElement("LANE_LIST",
                _data.Elements("LOC").GroupBy(loc => (string)loc.Attribute("LANE")).Select(lane => new XElement("LANE",
                    new XElement("LANE_NO", lane.Key), new XElement("FREE_LOC_NUM", lane.Count(loc => (string)loc.Attribute("FREE") == "1"))))) });
        }

        /// <summary>
        /// Checks that the boxes are known and the goods barcodes are theirs, and answers what to
        /// do with the first box.
        /// </summary>
        [WebMethod]
        public string getInOutCheckInfo(string xml)
        {
            return Reply(xml, para =>
            {
                List<XElement> boxes = Need(para, "BOX_BAR_CODES").Split(',').Select(Box).ToList();
                foreach (string barcode in ((string)para.Element("BAR_CODES") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!boxes.Contains(BoxOf(barcode)))
                        throw new Exception(string.Format("条码{0}不在料箱中", barcode));
                }
                XElement box = boxes[0];
                string repick = (string)box.Attribute("REPICK") ?? "";
                return new[]
                {
                    new XElement("BOX_TYPE", (string)box.Attribute("TYPE")),
                    new XElement("IS_LASTBOX", (string)box.Attribute("LASTBOX")),
                    new XElement("REPICK_NUM", repick.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length),
                    new XElement("REPICK_ARRAY", repick),
                    new XElement("OUT_MODE", (string)box.Attribute("OUT_MODE")),
                    new XElement("BOX_LABLE", (string)box.Attribute("LABEL")),
                    new XElement("BOX_NUM", boxes.Count)
                };
            });
        }

        [WebMethod]
        public string uploadWhExceptionInfo(string xml)
        {
            return Reply(xml, para =>
            {
                Console.WriteLine("device {0} {1}: {2} at {3}", Need(para, "DEVICE_NO"), (string)para.Element("DEVICE_NAME"), Need(para, "EXCEPTION_MSG"), (string)para.Element("EXCEPTION_TIME"));
                return new XElement[0];
            });
        }

        /// <summary>
        /// DATA with RESULT_FLAG 1 and the fields, or 0 with the reason in ERROR_INFO.
        /// </summary>
        private static string Reply(string xml, Func<XElement, IEnumerable<XElement>> answer)
        {
            XElement data = new XElement("DATA");
            try
            {
                XElement[] fields = answer(XElement.Parse(xml)).ToArray();
                data.Add(new XElement("RESULT_FLAG", "1"), new XElement("ERROR_INFO", ""), fields);
            }
            catch (Exception ex)
            {
                data.Add(new XElement("RESULT_FLAG", "0"), new XElement("ERROR_INFO", ex.Message));
            }
            return data.ToString();
        }

        private static string Need(XElement para, string name)
        {
            string value = (string)para.Element(name);
            if (string.IsNullOrEmpty(value))
                throw new Exception("缺少字段" + name);
            return value;
        }

        private XElement Box(string code)
        {
            return _data.Elements("BOX").FirstOrDefault(b => (string)b.Attribute("CODE") == code) ?? throw new Exception("未找到料箱" + code);
        }

        private XElement BoxOf(string barcode)
        {
            return _data.Elements("BOX").FirstOrDefault(b => b.Elements("GOODS").Any(g => (string)g.Attribute("BAR_CODE") == barcode)) ?? throw new Exception("未找到条码" + barcode);
        }

        private XElement Location(string no)
        {
            return _data.Elements("LOC").FirstOrDefault(l => (string)l.Attribute("NO") == no) ?? throw new Exception("未找到库位" + no);
        }

        private string FreeLocation(Func<XElement, bool> where)
        {
            XElement loc = _data.Elements("LOC").FirstOrDefault(l => (string)l.Attribute("FREE") == "1" && where(l)) ?? throw new Exception("没有空闲库位");
            return (string)loc.Attribute("NO");
        }
    }
}
