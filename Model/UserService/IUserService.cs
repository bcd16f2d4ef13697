using Model.UserModels;

namespace Model.UserService
{
    /// <summary>
    /// The front-desk service's contract: the operations the client calls.
    /// </summary>
    public partial interface IUserService
    {
        DataPage<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher filter, PageUtil page);

        void SaveUBreakfastVoucher(TUBreakfastVoucher voucher);
    }
}
