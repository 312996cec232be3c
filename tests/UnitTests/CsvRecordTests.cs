/*
 * Exercises CsvRecord editing and rendering. Insert, set, remove and add change the token list,
 * and null tokens become empty fields. Out-of-range Insert or RemoveAt throws, while the indexer
 * returns null. ToString joins the tokens with the record's own delimiter and quotation mark.
 */
using System;
using ACT.Utilities.CsvIO;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// CsvRecordクラスのテストを表します。
    /// </summary>
    public class CsvRecordTests
    {
        [Fact]
        public void Edit_InsertsSetsRemovesAndAdds_AndRendersWithOwnDelimiter()
        {
            var record = new CsvRecord(Delimiter.Tab, QuotationMark.None, new[] { "a", "c" });

            record.Insert(1, "b");
            record[0] = "z";
            record.RemoveAt(2);
            record.Add(null);

            // Trace: a,c becomes a,b,c after the insert, z,b,c after the set, z,b after the
            // removal, and z,b,"" after adding null.
            Assert.Equal(new[] { "z", "b", "" }, record.GetAllTokens());
            // With no quotation mark, the empty last field leaves only a trailing tab.
            Assert.Equal("z\tb\t", record.ToString());
        }

        [Fact]
        public void NullInsertedOrSet_RendersAsEmptyField()
        {
            // The defaults give a comma delimiter and double quotes, as the rendered string shows.
            var record = new CsvRecord(tokens: new[] { "a", "b" });

            record.Insert(0, null);
            // After the insert the tokens are null, a, b, so index 2 replaces b.
            record[2] = null;

            Assert.Equal("\"\",\"a\",\"\"", record.ToString());
        }

        [Fact]
        public void OutOfRange_InsertAndRemoveAtThrow_IndexerGivesNull()
        {
            var record = new CsvRecord(tokens: new[] { "a" });

            // Index 1 equals the count here, yet Insert still throws, so Insert cannot append.
            Assert.Throws<ArgumentOutOfRangeException>(() => record.Insert(1, "b"));
            Assert.Throws<ArgumentOutOfRangeException>(() => record.Insert(-1, "b"));
            Assert.Throws<ArgumentOutOfRangeException>(() => record.RemoveAt(1));
            Assert.Throws<ArgumentOutOfRangeException>(() => record.RemoveAt(-1));
            // The indexer returns null for a bad index instead of throwing.
            Assert.Null(record[1]);
            Assert.Null(record[-1]);
        }

        [Fact]
        public void Empty_RendersEmptyString_AndHasNoTokens()
        {
            var record = new CsvRecord();

            Assert.Equal(string.Empty, record.ToString());
            // An empty record yields null, not an empty array.
            Assert.Null(record.GetAllTokens());
        }
    }
}
