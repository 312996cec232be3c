/*
 * Writes CSV text to a TextWriter, either as raw strings through WriteField or as whole records
 * through WriteRecord and WriteRecords. A record is written as its ToString text followed by a
 * line terminator, so quoting and delimiters come from CsvRecord, not from this class. Disposing
 * the writer also disposes the wrapped TextWriter.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace ACT.Utilities.CsvIO
{
    /// <summary>
    /// CSVデータを書き込むクラスを表します。
    /// </summary>
    public class CsvWriter : IDisposable
    {
        #region メンバー変数
        private bool alreadyDisposed_ = false;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを初期化する
        /// </summary>
        /// <param name="writer">CSVファイルを書き込むストリーム</param>
        public CsvWriter(TextWriter writer)
        {
            this.Writer = writer;
        }
        #endregion
        #region インスタンスフィールド

        /// <summary>
        /// CSVファイルを書き込むストリームを取得または設定します。
        /// </summary>
        public TextWriter Writer { get; private set; }

        #endregion
        #region インスタンスメソッド

        /// <summary>
        /// 文字列とオプションの改行をストリームに書きこみます。
        /// </summary>
        /// <param name="value">ストリームに書き出される文字列</param>
        /// <param name="appendNewLine">改行するか否かを指定する値(true by 改行）</param>
        public void WriteField(string value, bool appendNewLine = false)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // The value is written as it is, with no quoting or escaping, and with appendNewLine
            // it is followed by Environment.NewLine.
            var tmp = value;
            if (appendNewLine)
                tmp += Environment.NewLine;

            this.Writer.Write(tmp);
        }

        /// <summary>
        /// CSVデータを構成する１レコード分の情報をストリームに書き込みます。
        /// </summary>
        /// <param name="record">CSVデータを構成するの1レコード情報</param>
        public void WriteRecord(CsvRecord record)
        {
            if (record == null)
                throw new ArgumentNullException("record");

            // WriteLine(object) writes record.ToString(), in which every token has its quotes
            // doubled and is enclosed in double quotes unless QuotationMark is None, with tokens
            // joined by the delimiter character.
            this.Writer.WriteLine(record);
        }

        /// <summary>
        /// CSVデータを構成する１レコード分の情報をストリームに書き込みます。
        /// </summary>
        /// <param name="records">CSVデータを構成するの1レコード情報</param>
        public void WriteRecords(IEnumerable<CsvRecord> records)
        {
            if (records == null)
                throw new ArgumentNullException("records");

            // A null element makes WriteRecord throw after the earlier records have already been
            // written.
            foreach (var record in records)
            {
                this.WriteRecord(record);
            }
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
        ~CsvWriter()
        {
            this.Dispose(false);
        }

        //アンマネージ リソースの解放処理を行います。
        protected virtual void Dispose(bool disposing)
        {
            // Later calls do nothing, and the writer is disposed only through Dispose(), not from
            // the finalizer.
            if (this.alreadyDisposed_)
                return;

            if (disposing)
            {
                this.Writer.Dispose();
            }

            this.alreadyDisposed_ = true;
        }

        #endregion
    }
}
