/*
 * Calls the static helpers of Base, CRFID and PlatformBase directly, with no database set-up. It
 * covers location-code conversion both ways, XML deserialization, order-keeping de-duplication and
 * calling a method by class name.
 */
using SelraLix.WCS;
using Xunit;

namespace SelraLix.Tests
{
    public class RuleTests
    {
        [Fact]
        public void LocationCodesConvertBothWays()
        {
            Assert.Equal("02-02-02", Base.getWCS_LOC_NO("170"));
            Assert.Equal("170", Base.getWMS_LOC_NO("02-02-02"));
            // A single-digit number converts out, but converting back gives a zero-padded
            // three-digit number, so the two calls are not exact inverses.
            Assert.Equal("01-01-01", Base.getWCS_LOC_NO("1"));
            Assert.Equal("001", Base.getWMS_LOC_NO("01-01-01"));
            Assert.Equal("01-27-06", Base.getWCS_LOC_NO("162"));
            Assert.Equal("163", Base.getWMS_LOC_NO("02-01-01"));
            // Empty input gives empty output both ways, while a non-numeric field makes the WMS
            // direction throw FormatException.
            Assert.Equal("", Base.getWCS_LOC_NO(""));
            Assert.Equal("", Base.getWMS_LOC_NO(""));
            Assert.Throws<System.FormatException>(() => Base.getWMS_LOC_NO("A-01-01"));
        }

        [Fact]
        public void DeSerializeGivesNullForTextThatIsNotThatXml()
        {
            // Text that is not XML, XML with another root element and an empty string all yield
            // null rather than an exception.
            Assert.Null(new Base().DeSerialize<stopTask.PARA>("not xml"));
            Assert.Null(new Base().DeSerialize<stopTask.PARA>("<DATA><TASK_NO>T1</TASK_NO></DATA>"));
            Assert.Null(new Base().DeSerialize<stopTask.PARA>(""));
            startInTask.PARA para = new Base().DeSerialize<startInTask.PARA>(new Base().Serializer(new startInTask.PARA { TASK_NO = "T1", LOC_LIST = new System.Collections.Generic.List<HouseBase.LOCATION> { new HouseBase.LOCATION { LOC_NO = "170" } } }));
            Assert.Equal("T1", para.TASK_NO);
        }

        [Fact]
        public void DelRepeatDataKeepsTheFirstOfEachInOrder()
        {
            Assert.Equal(new[] { "b", "a", "c" }, CRFID.DelRepeatData(new[] { "b", "a", "b", "c", "a" }));
        }

        [Fact]
        public void PlatformBaseInvokeCallsAMethodOfThisAssemblyByName()
        {
            // The class is named with its namespace, the result comes back through the out
            // parameter, and an unknown class throws instead of returning false.
            Assert.True(new PlatformBase().Invoke("SelraLix.Base", "getWCS_LOC_NO", "170", out string result));
            Assert.Equal("02-02-02", result);
            Assert.ThrowsAny<System.Exception>(() => new PlatformBase().Invoke("SelraLix.NoSuchClass", "getWCS_LOC_NO", "170", out result));
        }
    }
}
