namespace RalnoTix
{
    // *****************************************************
    /// <summary>
    /// 計算設定クラス
    /// </summary>
    // *****************************************************
    internal static class CalcSettings
    {
        #region public 定数定義

        /// <summary>
        /// 管理DBサーバURL（クラウド）
        /// </summary>
        public static readonly string DefaultAdminUrl = "https://distcalc.example/dcadmin/admin.asmx";

        /// <summary>
        /// 測地系区分
        /// </summary>
        public static readonly Act.Dcws.Datum Datum = Act.Dcws.Datum.Tokyo;

        /// <summary>
        /// 座標形式
        /// </summary>
        public static readonly int CoordinateFormat = 0;

        /// <summary>
        /// 探索区分
        /// </summary>
        public static readonly Act.Dcws.SearchAddressFlag SearchFlag = Act.Dcws.SearchAddressFlag.A;

        /// <summary>
        /// SSL使用可否
        /// </summary>
        public static bool UseSsl { get; set; } = false;

        #endregion
    }
}
