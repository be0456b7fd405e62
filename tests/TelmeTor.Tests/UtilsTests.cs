/*
 * Unit checks for the JSON, XML, MD5, file, CSV, paging and date helpers. They use two small
 * types, XmlItem and CsvRow, as the serialized and read items.
 */
using System;
using System.IO;
using System.Linq;
using TelmeTor.Utils;
using TelmeTor.Web;
using Xunit;

namespace TelmeTor.Tests
{
    /// <summary>
    /// Public fields with a parameterless constructor, so the XML serializer can write and read it.
    /// </summary>
    public class XmlItem
    {
        public string Name;
        public int Count;
    }

    public class CsvRow
    {
        public string Line;

        /// <summary>
        /// After ReadCsv, Line holds one line of the file, which the test uses to check each item.
        /// </summary>
        public void GetLine(string line)
        {
            Line = line;
        }
    }

    public class UtilsTests
    {
        [Fact]
        public void JsonLeavesNullsOutAndFormatsDates()
        {
            // A null msg is left out of the JSON entirely.
            Assert.Equal("{\"code\":3}", JsonUtils.JsonSerializer(new ResponseMessage(3, null)));
            ResponseMessage read = JsonUtils.JsonDeserialize<ResponseMessage>("{\"code\":7,\"msg\":null}");
            Assert.Equal(7, read.code);
            // A JSON null for msg reads back as an empty string.
            Assert.Equal("", read.msg);
            string dated = JsonUtils.JsonSerializer(new { at = new DateTime(2026, 12, 18, 8, 5, 0) }, "yyyy-MM-dd HH:mm");
            // The custom date format is applied, and the space after the colon shows this overload
            // writes indented output.
            Assert.Contains("\"at\": \"2026-12-18 08:05\"", dated);
        }

        [Fact]
        public void XmlFileRoundTrip()
        {
            using (TempFolder tmp = new TempFolder())
            {
                string file = Path.Combine(tmp.Path, "item.xml");
                SerializationUtils.XMLSerialization(file, new XmlItem { Name = "中", Count = 2 });
                XmlItem read = SerializationUtils.XMLDeserialize<XmlItem>(file);
                Assert.Equal("中", read.Name);
                Assert.Equal(2, read.Count);
            }
        }

        [Fact]
        public void Md5Signs()
        {
            // The expected value is the standard MD5 digest of "abc" in uppercase hex;
            // ZpEncryptMD5 gives the same result.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MD5Utils.EncryptMD5("abc"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MD5Utils.ZpEncryptMD5("abc"));
            // "330" matches an XOR of character codes at each position: 'a'^'b' is 3, 'b'^'a' is
            // 3, and 'c'^'c' is 0.
            Assert.Equal("330", MD5Utils.ConvertHexToXor("abc", "bac"));
            Assert.Equal(MD5Utils.EncryptMD5("202"), MD5Utils.YtEncryptMD5("abc"));
        }

        [Fact]
        public void PutToFileWritesGb2312AppendingOrOverwriting()
        {
            using (TempFolder tmp = new TempFolder())
            {
                string file = Path.Combine(tmp.Path, "a", "b", "t.txt");
                ToolsUtils.PutToFile(file, "中文", false);
                ToolsUtils.PutToFile(file, "x", true);
                // Missing parent folders are created. The first four bytes come from the first
                // write and the last is 'x', so appending adds no separator or marker.
                Assert.Equal(new byte[] { 0xD6, 0xD0, 0xCE, 0xC4, (byte)'x' }, File.ReadAllBytes(file));
                ToolsUtils.PutToFile(file, "y", false);
                // Passing false overwrites the file instead of appending.
                Assert.Equal("y", File.ReadAllText(file));
            }
        }

        [Fact]
        public void ReadCsvMakesOneItemPerLine()
        {
            using (TempFolder tmp = new TempFolder())
            {
                string file = Path.Combine(tmp.Path, "rows.csv");
                File.WriteAllText(file, "a,1\nb,2\n");
                Assert.Equal(new[] { "a,1", "b,2" }, ToolsUtils.ReadCsv<CsvRow>(file).Select(r => r.Line));
                // A missing file gives an empty result rather than an exception.
                Assert.Empty(ToolsUtils.ReadCsv<CsvRow>(Path.Combine(tmp.Path, "none.csv")));
            }
        }

        [Fact]
        public void PageTotalRoundsUp()
        {
            // 11 rows at 5 per page need 3 pages, because a partial page counts; 10 rows fill
            // exactly 2.
            Assert.Equal(3, ToolsUtils.GetPageTotal(11, 5));
            Assert.Equal(2, ToolsUtils.GetPageTotal(10, 5));
            // A page size of 0 yields 1 page instead of a division error.
            Assert.Equal(1, ToolsUtils.GetPageTotal(10, 0));
        }

        [Fact]
        public void ConvertStringToDateFormatsOnlyFullTimestamps()
        {
            // A 14-digit timestamp is split into yyyy/MM/dd HH:mm:ss.
            Assert.Equal("2026/12/18 12:45:01", ToolsUtils.ConvertStringToDate("20261218124501"));
            // A date-only string with 8 digits comes back unchanged.
            Assert.Equal("20261218", ToolsUtils.ConvertStringToDate("20261218"));
        }
    }
}
