// Stand-in for the enums of the DCWS client library (the distance-calculation web service's
// client), which no registry serves. It holds only the members that RalnoTix uses.
namespace Act.Dcws
{
    /// <summary>
    /// 測地系の種類を表します。
    /// </summary>
    public enum Datum
    {
        /// <summary>
        /// 日本測地系
        /// </summary>
        Tokyo,
    }

    /// <summary>
    /// 住所探索の区分を表します。
    /// </summary>
    public enum SearchAddressFlag
    {
        /// <summary>
        /// 区分A
        /// </summary>
        A,
    }
}
