/*
 * A static pass-through to IHotelService: each method hands its arguments to Service and returns
 * the result unchanged, so all callers share one service object.
 */
using System;
using System.Collections.ObjectModel;
using Model.HotelModels;
using Model.HotelService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// Client of the hotel service: each call goes to Service, which the start sets.
    /// </summary>
    public static partial class HotelConnect
    {
        /// <summary>
        /// Every method dereferences Service, so it must be set before the first call; while it is
        /// null, each call throws NullReferenceException.
        /// </summary>
        public static IHotelService Service { get; set; }

        public static DateTime GetDateTime()
        {
            return Service.GetDateTime();
        }

        public static ObservableCollection<THStandard> SearchHStandard(THStandard filter)
        {
            return Service.SearchHStandard(filter);
        }

        public static ObservableCollection<THSysConstant> SearchHSysConstant(THSysConstant filter)
        {
            return Service.SearchHSysConstant(filter);
        }

        /// <summary>
        /// The service's result is passed on as it is, null included, so callers must check it.
        /// </summary>
        public static byte[] SearchBlobFile(string tableName, long id, string kind)
        {
            return Service.SearchBlobFile(tableName, id, kind);
        }

        public static ObservableCollection<AccountsYuee> SelectHAccountsYuee(THAccounts filter)
        {
            return Service.SelectHAccountsYuee(filter);
        }
    }
}
