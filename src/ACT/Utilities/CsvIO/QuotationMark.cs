namespace ACT.Utilities.CsvIO
{
    /// <summary>
    /// CSVデータの項目値を囲む引用符の種類を表します。
    /// </summary>
    public enum QuotationMark
    {
        /// <summary>
        /// 引用符なし
        /// </summary>
        None,

        /// <summary>
        /// ダブル引用符
        /// </summary>
        Double,
    }
}
