using System;
using System.Collections.ObjectModel;
using Model.HotelModels;

namespace Model.HotelService
{
    /// <summary>
    /// The hotel service's contract: the operations the client calls.
    /// </summary>
    public partial interface IHotelService
    {
        /// <summary>The server's clock.</summary>
        DateTime GetDateTime();

        ObservableCollection<THStandard> SearchHStandard(THStandard filter);

        ObservableCollection<THSysConstant> SearchHSysConstant(THSysConstant filter);

        /// <summary>A stored file (e.g. table "t_u_guest", the guest's id, kind "宾客相片"); null when there is none.</summary>
        byte[] SearchBlobFile(string tableName, long id, string kind);

        /// <summary>The balance of the account filter._no.</summary>
        ObservableCollection<AccountsYuee> SelectHAccountsYuee(THAccounts filter);
    }
}
