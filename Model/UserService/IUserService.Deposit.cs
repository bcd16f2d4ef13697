using System.Collections.ObjectModel;

namespace Model.UserService
{
    /// <summary>
    /// Deposits taken at check-in.
    /// </summary>
    public partial interface IUserService
    {
        /// <summary>
        /// Stores one deposit (order number or relation code, a positive amount, a payment way);
        /// returns "成功" (Common.Constants.SUCCESS) or the reason it was refused.
        /// </summary>
        string SaveUDeposit(TUDeposit deposit);

        /// <summary>Deposits by example (every set member by equality), oldest first.</summary>
        ObservableCollection<TUDeposit> SearchUDeposit(TUDeposit filter);
    }
}
