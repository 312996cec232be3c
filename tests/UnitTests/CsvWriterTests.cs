/*
 * Checks CsvWriter output. WriteRecords wraps every field in double quotes, doubles embedded
 * quotes and ends each record with Environment.NewLine, and the text reads back to the same
 * tokens. WriteField writes text unchanged, with an optional line break. Null arguments throw
 * ArgumentNullException.
 */
using System;
using System.IO;
using System.Linq;
using ACT.Utilities.CsvIO;
using Xunit;

namespace UnitTests
{
    /// <summary>
    /// CsvWriterクラスのテストを表します。
    /// </summary>
    public class CsvWriterTests
    {
        [Fact]
        public void WriteRecords_QuotesAndEscapes_AndReadsBack()
        {
            var records = new[]
            {
                new CsvRecord(tokens: new[] { "a", "b,c" }),
                new CsvRecord(tokens: new[] { "say \"hi\"", "" }),
            };
            var output = new StringWriter();
            using (var writer = new CsvWriter(output))
            {
                writer.WriteRecords(records);
            }

            var text = output.ToString();
            var nl = Environment.NewLine;
            // Every field is quoted, even a plain or empty one, and say "hi" becomes say ""hi"".
            Assert.Equal("\"a\",\"b,c\"" + nl + "\"say \"\"hi\"\"\",\"\"" + nl, text);

            // The default reader returns both records, so by default no first line is dropped as a
            // header.
            var readBack = new CsvReader(new StringReader(text)).ReadAllRecords();
            // Matching token arrays show that the quoting and escaping survive the round trip.
            Assert.Equal(records.Select(r => r.GetAllTokens()), readBack.Select(r => r.GetAllTokens()));
        }

        [Fact]
        public void WriteField_WritesValueAsIs_WithOptionalNewLine()
        {
            var output = new StringWriter();
            var writer = new CsvWriter(output);

            // The comma and quotes are written as given, and no delimiter is placed between
            // separate WriteField calls.
            writer.WriteField("a,\"b\"");
            // Passing true appends Environment.NewLine after the field.
            writer.WriteField("c", true);

            Assert.Equal("a,\"b\"c" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void Write_Null_ThrowsArgumentNullException()
        {
            var writer = new CsvWriter(new StringWriter());

            // Null is rejected at each entry point rather than written as an empty field.
            Assert.Throws<ArgumentNullException>(() => writer.WriteRecord(null));
            Assert.Throws<ArgumentNullException>(() => writer.WriteRecords(null));
            Assert.Throws<ArgumentNullException>(() => writer.WriteField(null));
        }
    }
}
