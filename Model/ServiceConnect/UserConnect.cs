using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// Client of the front-desk service: each call goes to Service, which the start sets.
    /// </summary>
    public static partial class UserConnect
    {
        public static IUserService Service { get; set; }

        public static DataPage<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher filter, PageUtil page)
        {
            return Service.SearchBreakfastVoucherPage(filter, page);
        }

        public static void SaveUBreakfastVoucher(TUBreakfastVoucher voucher)
        {
            Service.SaveUBreakfastVoucher(voucher);
        }
    }
}
