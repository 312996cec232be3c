namespace ACT.Utilities.CsvIO
{
    /// <summary>
    /// CSVデータの区切文字の種類を表します。
    /// </summary>
    public enum Delimiter
    {
        /// <summary>
        /// カンマ
        /// </summary>
        Comma,

        /// <summary>
        /// タブ
        /// </summary>
        Tab,
    }
}
