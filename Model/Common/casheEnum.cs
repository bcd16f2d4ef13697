namespace Model.Common
{
    /// <summary>
    /// The keys of CacheHelper.
    /// </summary>
    public enum casheEnum
    {
        /// <summary>all check-in standards</summary>
        HStandard,
        /// <summary>the default member type</summary>
        MemberType,
        /// <summary>the certificate types</summary>
        ZJLX,
        /// <summary>the certificate types (new check-in window)</summary>
        ZhengjianStr,
        /// <summary>all check-in standards (new check-in window)</summary>
        RuzhubiaozhunStr
    }
}
