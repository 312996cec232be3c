/*
 * Checks how CsvReader turns text into records. With the header flag set, it drops the first line,
 * skips blank lines, unescapes doubled quotes and joins a quoted field across lines. With a tab
 * delimiter and no quotation mark, it keeps quotes as literal text and ends each record at a line
 * break.
 */
using System;
using System.IO;
using ACT.Utilities.CsvIO;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// CsvReaderクラスのテストを表します。
    /// </summary>
    public class CsvReaderTests
    {
        [Fact]
        public void ReadRecord_SkipsHeaderAndBlankLines_AndJoinsQuotedFields()
        {
            // The second field holds a comma and doubled quotes, which read as x, "y"; the last
            // quoted field spans two lines.
            var text = "id,value\n\n1,\"x, \"\"y\"\"\"\n\n2,\"first\nsecond\"\n";
            using (var reader = new CsvReader(new StringReader(text), true))
            {
                Assert.Equal(new[] { "1", "x, \"y\"" }, reader.ReadRecord().GetAllTokens());
                // The line break inside the quotes comes back as Environment.NewLine, not as the
                // input's \n.
                Assert.Equal(new[] { "2", "first" + Environment.NewLine + "second" }, reader.ReadRecord().GetAllTokens());
                // Null marks the end of input.
                Assert.Null(reader.ReadRecord());
            }
        }

        [Fact]
        public void ReadRecord_TabWithoutQuotes_KeepsQuotesAndReadsOneLineARecord()
        {
            var text = "a\t\"b\"\tc\nd\t\"e\nf\tg\n";
            using (var reader = new CsvReader(new StringReader(text), false, Delimiter.Tab, QuotationMark.None))
            {
                var records = reader.ReadAllRecords();

                // The unmatched quote in "e does not open a multi-line field, so f and g form a
                // third record.
                Assert.Equal(3, records.Length);
                Assert.Equal(new[] { "a", "\"b\"", "c" }, records[0].GetAllTokens());
                Assert.Equal(new[] { "d", "\"e" }, records[1].GetAllTokens());
                Assert.Equal(new[] { "f", "g" }, records[2].GetAllTokens());
            }
        }
    }
}
