namespace Common
{
    /// <summary>
    /// Codes, display values and messages of the check-in windows.
    /// </summary>
    public partial class Constants
    {
        /// <summary>reply of the server when an operation succeeded</summary>
        public const string SUCCESS = "成功";
        /// <summary>title of the yes/no and information boxes</summary>
        public const string TOOLTIPTITLE = "提示";

        // 客源 (guest source)
        public const string KYSK = "散客";
        public const string KYHY = "会员";
        public const string KYDW = "单位";
        public const string KYZJ = "中介";

        // 房价方案 (rate plans); all distinct
        public const string FJFASK = "散客价";
        public const string FJFAHY = "会员价";
        public const string FJFADW = "协议价";
        public const string FJFAZJ = "中介价";
        public const string FJFATS = "特价";
        public const string FJFAZD = "钟点价";
        public const string FJFAMF = "免费";
        /// <summary>hand-set price; needs the permission TSQX0023</summary>
        public const string FJFASGFJ = "手工房价";

        // 市场 (market / channel), in the order of the MarketType list
        public const string SK = "散客";
        public const string BRSK = "步入散客";
        public const string DW = "协议单位";
        public const string HY = "会员";
        public const string RZSCFL3 = "中介";

        // 通话级别 (call levels) for the codes 0..3
        public const string THJBQN = "区内";
        public const string THJBSN = "市内";
        public const string THJBGN = "国内";
        public const string THJBBD = "本地";

        // 性别 (sex)
        public const string XBN = "男";
        public const string XBV = "女";

        /// <summary>_type of the certificate (ID) type rows in the system constants</summary>
        public const string ZJ = "ZJ";
        /// <summary>_code of the guest notice printed on the slips</summary>
        public const string PRINTKNOW = "PRINTKNOW";
        /// <summary>permission code: setting a room price by hand</summary>
        public const string TSQX0023 = "TSQX0023";

        // room states not defined with the room picker's (VC, VD, OC, OD, YL)
        /// <summary>out of order (维修房)</summary>
        public const string OO = "OO";
        /// <summary>out of service (停用房)</summary>
        public const string OS = "OS";

        // messages
        public const string VDTIP = "该房间为脏房，是否继续入住？";
        public const string OOTIP = "该房间为维修房，不能入住！";
        public const string OSTIP = "该房间为停用房，不能入住！";
        public const string RZTSOCOD = "房间已入住，不能重复入住！";
        public const string NOTSUPPSTARND = "房间的房型不支持所选入住标准！";
        public const string STRSUPPSTARND = "请选择入住标准！";
        public const string NOROOM = "请选择入住房间！";
        public const string TEAMNAMENOTNULL = "团队名称不能为空！";
        public const string DAYNUM = "入住天数不能为负数！";
        public const string GUESTNAMENOTNULL = "客人姓名不能为空！";
        public const string GUESTCERTIDNOTNULL = "证件号码不能为空！";
        public const string IDFileNotExists = "身份证阅读器接口文件不存在！";

        /// <summary>
        /// Log categories; the name is the text (入住日志.ToString() == "入住日志").
        /// </summary>
        public enum Businesstype
        {
            预订日志,
            入住日志,
            退房日志,
            账务日志,
            订单异动日志,
            其他
        }

        /// <summary>
        /// Kinds of check-in in the check-in log.
        /// </summary>
        public enum Rzddlog
        {
            直接入住,
            预订入住,
            团体入住
        }

        /// <summary>
        /// Prefixes of the log codes: 预订日志 + 2 + "-" + 0 gives "Y2-0".
        /// </summary>
        public static class LogType
        {
            public const string 预订日志 = "Y";
            public const string 入住日志 = "Y2";
        }

        /// <summary>
        /// Modes of the check-in window (its checkinType argument).
        /// </summary>
        public enum ChInType
        {
            checkIn = 1,
            teamCheckIn = 2
        }
    }
}
