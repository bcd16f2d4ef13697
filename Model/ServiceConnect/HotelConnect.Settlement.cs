/*
 * Passes the settlement-type search to HotelConnect.Service and returns its result unchanged.
 */
using System.Collections.ObjectModel;
using Model.HotelService;

namespace Model.ServiceConnect
{
    public static partial class HotelConnect
    {
        public static ObservableCollection<THSettlement> SearchHSettlement(THSettlement filter)
        {
            return Service.SearchHSettlement(filter);
        }
    }
}
