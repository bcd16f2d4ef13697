namespace Common
{
    /// <summary>
    /// Codes and display values shared by the screens and the service.
    /// </summary>
    public partial class Constants
    {
        /// <summary>first page of a paged search</summary>
        public const int PageIndex = 1;
        /// <summary>rows per page</summary>
        public const int Pagesize = 20;

        public const string QBU = "全部";
        public const string FFANG = "发放";
        public const string HSHOU = "回收";

        public const string Orderdate1 = "今天";
        public const string Orderdate2 = "昨天";
        public const string Orderdate7 = "不限";
        public const string Orderdate13 = "本周";
        public const string Orderdate15 = "上周";
    }
}
