/*
 * Saves one deposit, or searches deposits by filter, through Service, returning the service's
 * string or rows unchanged; Service must be set first.
 */
using System.Collections.ObjectModel;
using Model.UserService;

namespace Model.ServiceConnect
{
    public static partial class UserConnect
    {
        public static string SaveUDeposit(TUDeposit deposit)
        {
            return Service.SaveUDeposit(deposit);
        }

        public static ObservableCollection<TUDeposit> SearchUDeposit(TUDeposit filter)
        {
            return Service.SearchUDeposit(filter);
        }
    }
}
