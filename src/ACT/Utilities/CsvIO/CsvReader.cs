/*
 * Reads delimited text from a TextReader one logical record at a time and turns each record into a
 * CsvRecord. ReadRecord drives the flow: GetRecord joins physical lines until the double quotes
 * balance, empty lines and the header record are skipped, and SplitRecord cuts the text with a
 * regex. Each token then loses its enclosing quotes and its doubled quotes, as the flags allow.
 * Disposing the reader also disposes the wrapped TextReader.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ACT.Utilities.CsvIO
{
    /// <summary>
    /// CSVデータを読み出すクラスを表します。
    /// </summary>
    public class CsvReader : IDisposable
    {
        #region ローカル定数

        private static readonly char DoubleQuote = '"';

        /// <summary>
        /// Each match is one field followed by the delimiter that replaces {0}. The field is either
        /// a quoted field, in which a doubled quote counts as part of the field so an embedded
        /// delimiter does not end it, or a run of non-delimiter characters.
        /// </summary>
        private static readonly string SplitRecordPatternFormat = "(\"(?:[^\"]|\"\")*\"|[^{0}]*){0}";

        #endregion

        #region メンバー変数

        /// <summary>
        /// Never reset, so only the first record this instance reads is treated as the header.
        /// </summary>
        private bool alreadyReadHeader_ = false;

        private bool alreadyDisposed_ = false;

        #endregion

        #region インスタンスメソッド

        /// <summary>
        /// CsvReaderクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="reader">読み出す対象のストリーム</param>
        /// <param name="hasHeaderRecord">CSVファイルにヘッダーレコードが存在するか否か</param>
        /// <param name="delimiter">区切文字</param>
        /// <param name="quote">調査する引用文字</param>
        public CsvReader(TextReader reader, bool hasHeaderRecord = false, Delimiter delimiter = Delimiter.Comma, QuotationMark quote = QuotationMark.Double)
        {
            this.Reader = reader;
            this.HasHeaderRecord = hasHeaderRecord;
            this.Delimiter = delimiter;
            this.QuotationMark = quote;
            this.SkipEmptyLines = true;
            this.TrimQuotes = true;
            this.RemoveEscapeDoubleQuotes = true;
        }

        /// <summary>
        /// CSVファイルを読み出すストリームを取得します。
        /// </summary>
        public TextReader Reader { get; private set; }

        /// <summary>
        /// CSVファイルが保持するヘッダーレコードが存在するか否かのフラグを取得または設定します。
        /// </summary>
        public bool HasHeaderRecord { get; set; }

        /// <summary>
        /// 区切文字を取得または設定します。
        /// </summary>
        public Delimiter Delimiter { get; set; }

        /// <summary>
        /// 区切文字を表す文字を取得します。
        /// </summary>
        public char DelimiterChar
        {
            get
            {
                var ret = '\0';
                switch (this.Delimiter)
                {
                    case Delimiter.Comma:
                        ret = ',';
                        break;
                    case Delimiter.Tab:
                        ret = '\t';
                        break;
                }
                return ret;
            }
        }

        /// <summary>
        /// 調査する引用文字を取得または設定します。
        /// </summary>
        public QuotationMark QuotationMark { get; set; }

        /// <summary>
        /// 空欄の行を読み飛ばすか否かを取得または設定します。
        /// </summary>
        public bool SkipEmptyLines { get; set; }

        /// <summary>
        /// 項目値の前後に存在する引用文字を除去するか否かを取得または設定します。
        /// </summary>
        public bool TrimQuotes { get; set; }

        /// <summary>
        /// 項目値内に存在するエスケープされたダブル引用文字を除去するか否かを取得または設定します。
        /// </summary>
        public bool RemoveEscapeDoubleQuotes { get; set; }

        /// <summary>
        /// CSVファイルから1レコードを読み出します。
        /// </summary>
        /// <returns>1レコード情報</returns>
        public CsvRecord ReadRecord()
        {
            var data = GetRecord(this.Reader, this.QuotationMark);
            if (data == null)
                return null;

            // Empty lines are skipped by recursion before the header check, so with SkipEmptyLines
            // on, the header is the first non-empty record.
            if (this.SkipEmptyLines && data == string.Empty)
                return ReadRecord();

            if (this.HasHeaderRecord && !alreadyReadHeader_)
            {
                alreadyReadHeader_ = true;
                return ReadRecord();
            }

            string[] tokens = SplitRecord(data, this.DelimiterChar);

            for (int i = 0; i < tokens.Length; i++)
            {
                // Enclosing quotes are stripped only in Double mode, but doubled quotes are
                // collapsed in any mode, after the trim: "a""b" becomes a""b and then a"b.
                if (this.TrimQuotes && this.QuotationMark == QuotationMark.Double)
                    tokens[i] = TrimQuotationMark(tokens[i], DoubleQuote);

                if (this.RemoveEscapeDoubleQuotes)
                    tokens[i] = RemoveEscapeDoubleQuote(tokens[i]);
            }

            return new CsvRecord(this.Delimiter, this.QuotationMark, tokens);
        }

        /// <summary>
        /// CSVファイルから全レコードを読み出します。
        /// </summary>
        /// <returns>全レコード情報</returns>
        public CsvRecord[] ReadAllRecords()
        {
            var list = new List<CsvRecord>();
            CsvRecord record;
            // Reading starts from the current position, so the header and records already taken by
            // ReadRecord are left out, and an exhausted source gives an empty array.
            while ((record = ReadRecord()) != null)
            {
                list.Add(record);
            }

            return list.ToArray();
        }

        #endregion

        #region 静的メソッド

        /// <summary>
        /// 引用符を考慮し、1レコードを取得します。
        /// </summary>
        /// <param name="reader">データソース</param>
        /// <param name="quotationMark">引用符の種類</param>
        /// <returns>1レコードの文字列</returns>
        private static string GetRecord(TextReader reader, QuotationMark quotationMark)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            int quotCount = 0;
            string ret = null;
            // Peek returns -1 at end of source; if no line was read, null is returned and
            // ReadRecord reports end of data.
            while (reader.Peek() != -1)
            {
                var tmp = reader.ReadLine();
                ret = (ret == null) ? tmp : (ret + Environment.NewLine + tmp);

                if (quotationMark == QuotationMark.None)
                    break;

                // An odd running count means a quoted field is still open, so the next line is
                // appended after Environment.NewLine. Example: a,"x has one quote and the next
                // line y",b adds one, so the even total ends the record. If the source ends while
                // the count is odd, the text gathered so far is returned.
                quotCount += CountChar(tmp, DoubleQuote);
                if ((quotCount % 2) == 0)
                    break;
            }

            return ret;
        }

        private static string[] SplitRecord(string record, char delimiter)
        {
            if (record == null)
                throw new ArgumentNullException(record);

            var regex = new Regex(string.Format(SplitRecordPatternFormat, delimiter), RegexOptions.Multiline);
            var list = new List<string>();
            // The extra delimiter lets the last field match. Example: a,"b,c",d becomes a,"b,c",d,
            // and gives the matches a, then "b,c", then d, each losing its last character and
            // surrounding whitespace.
            foreach (Match match in regex.Matches(record + delimiter))
            {
                var value = match.Value;
                list.Add(value.Substring(0, value.Length - 1).Trim());
            }

            return list.ToArray();
        }

        /// <summary>
        /// 項目内に存在するエスケープされたダブル引用文字を除去します。
        /// </summary>
        /// <param name="value">項目値</param>
        /// <returns>除去した結果得られた項目値</returns>
        private static string RemoveEscapeDoubleQuote(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            return value.Replace("\"\"", "\"");
        }

        /// <summary>
        /// 項目値の前後に存在する引用符を除去します。
        /// </summary>
        /// <param name="value">項目値</param>
        /// <param name="quote">引用符</param>
        /// <returns>除去した結果得られた項目値</returns>
        private static string TrimQuotationMark(string value, char quote)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Needs length of at least 2, so "" becomes empty while a lone quote is kept.
            if (value.Length > 1 && value[0] == quote && value[value.Length - 1] == quote)
                return value.Substring(1, value.Length - 2);

            return value;
        }

        /// <summary>
        /// 文字列内に含まれる文字量をカウントします。
        /// </summary>
        /// <param name="target">対象の文字列</param>
        /// <param name="value">数える文字</param>
        /// <returns>含まれる文字の数</returns>
        private static int CountChar(string target, char value)
        {
            if (target == null)
                return 0;

            // The count is the drop in length after removing every occurrence: "a"b has length 4,
            // leaves ab at length 2, and gives 2.
            return (target.Length - target.Replace(value.ToString(), string.Empty).Length);
        }

        #endregion

        #region IDisposeインターフェイス実装

        /// <summary>
        /// オブジェクトが保持するすべてのアンマネージリソースを解放し、オブジェクトを破棄します。
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        // デストラクタ（ファイナライズ）.
        ~CsvReader()
        {
            this.Dispose(false);
        }

        //アンマネージ リソースの解放処理を行います。
        protected virtual void Dispose(bool disposing)
        {
            // Later calls do nothing, and the reader is disposed only through Dispose(), not from
            // the finalizer.
            if (this.alreadyDisposed_)
                return;

            if (disposing)
            {
                this.Reader.Dispose();
            }

            this.alreadyDisposed_ = true;
        }

        #endregion
    }
}
