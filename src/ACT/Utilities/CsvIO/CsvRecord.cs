using System;
using System.Text;
using System.Collections.Generic;

namespace ACT.Utilities.CsvIO
{
    /// <summary>
    /// CSVデータを構成する1レコード情報を定義するクラスを表します。
    /// </summary>
    public class CsvRecord
    {
        #region 静的フィールド

        private static readonly char DoubleQuote = '"';

        #endregion

        #region ローカルフィールド

        private List<string> tokens_ = new List<string>();

        #endregion

        #region インスタンスメソッド

        /// <summary>
        /// CsvRecordクラスのコンストラクタ
        /// </summary>
        /// <param name="delimiter">区切文字</param>
        /// <param name="quote">評価する引用符の種類</param>
        /// <param name="tokens">CSVデータを構成するの1レコード情報</param>
        public CsvRecord(Delimiter delimiter = Delimiter.Comma, QuotationMark quote = QuotationMark.Double, IEnumerable<string> tokens = null)
        {
            this.Delimiter = delimiter;
            this.QuotationMark = quote;

            // A null sequence leaves an empty record. Null items inside a sequence are stored as
            // empty strings by Add.
            if (tokens == null)
                return;

            foreach (var token in tokens)
            {
                Add(token);
            }
        }

        /// <summary>
        /// CSVデータを構成する個数を表す値を取得します。
        /// </summary>
        public int Count
        {
            get
            {
                return this.tokens_.Count;
            }
        }

        /// <summary>
        /// 区切文字を取得または設定します。
        /// </summary>
        public Delimiter Delimiter { get; set; }

        /// <summary>
        /// 区切文字を表す文字を取得します。
        /// </summary>
        public char DelimiterCharacter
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
        /// 調べる引用符の種類を取得または設定します。
        /// </summary>
        public QuotationMark QuotationMark { get; set; }

        /// <summary>
        /// CSVデータを構成する項目値の取得または設定を行います。(取得や設定はindexで行う)
        /// </summary>
        /// <param name="index">要素を特定する0以上の値</param>
        /// <returns>項目名</returns>
        public string this[int index]
        {
            // An index outside the range returns null instead of throwing. The setter likewise
            // ignores such an index silently, and stores a null value as an empty string.
            get
            {
                string ret = null;
                if (index >= 0 && index < this.Count)
                    ret = this.tokens_[index];

                return ret;
            }
            set
            {
                if (index >= 0 && index < this.Count)
                    this.tokens_[index] = value ?? string.Empty;
            }
        }

        /// <summary>
        /// CSVデータを構成する文字列の末尾にトークンを追加します。
        /// </summary>
        /// <param name="value">追加する文字列</param>
        public void Add(string value)
        {
            this.tokens_.Add(value ?? string.Empty);
        }

        /// <summary>
        /// 指定したインデックスのトークンを削除します。
        /// </summary>
        /// <param name="index">現在の要素が格納されている、0から始まるインデックス</param>
        public void RemoveAt(int index)
        {
            if (index < 0 || index >= this.Count)
                throw new ArgumentOutOfRangeException("index");

            this.tokens_.RemoveAt(index);
        }

        /// <summary>
        /// すべての要素をトークンから削除します。
        /// </summary>
        public void Clear()
        {
            this.tokens_.Clear();
        }

        /// <summary>
        /// CSVデータを構成する文字列の指定したインデックス位置にトークンを追加します。
        /// </summary>
        /// <param name="index">要素を特定する0以上の値</param>
        /// <param name="value">追加する文字列</param>
        public void Insert(int index, string value)
        {
            // Index must point at an existing token, so this cannot append at position Count. Use
            // Add for that. Like Add, a null value is stored as an empty string.
            if (index < 0 || index >= this.Count)
                throw new ArgumentOutOfRangeException("index");

            this.tokens_.Insert(index, value ?? string.Empty);
        }

        /// <summary>
        /// 現在の状態を記述する文字列を返します。
        /// </summary>
        /// <returns>現在の状態を記述する文字列</returns>
        public override string ToString()
        {
            // An empty record renders as an empty string, so the trailing-delimiter removal below
            // never runs on an empty builder.
            if (this.Count == 0)
                return string.Empty;

            var sb = new StringBuilder();
            foreach (var token in this.tokens_)
            {
                // Embedded quotes are doubled before the value is enclosed, so each quote inside
                // survives a round trip through CsvReader. Quotes are doubled even when
                // QuotationMark is None.
                var tmp = AddEscapeDoubleQuote(token);
                sb.Append(EnclosedWithinQuotes(tmp, this.QuotationMark));
                sb.Append(this.DelimiterCharacter);
            }
            // This drops the delimiter appended after the last token.
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        /// <summary>
        /// CSVデータを構成する要素値をString型の配列で返します。
        /// </summary>
        /// <returns>CSVデータを構成する要素</returns>
        public string[] GetAllTokens()
        {
            // An empty record returns null rather than an empty array, so callers must check for
            // null.
            if (this.Count == 0)
                return null;

            return this.tokens_.ToArray();
        }

        #endregion

        #region 静的メソッド

        private static string EnclosedWithinQuotes(string value, QuotationMark quotationMark)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            if (quotationMark == QuotationMark.None)
                return value;

            return DoubleQuote + value + DoubleQuote;
        }

        private static string AddEscapeDoubleQuote(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            return value.Replace("\"", "\"\"");
        }

        #endregion
    }
}
