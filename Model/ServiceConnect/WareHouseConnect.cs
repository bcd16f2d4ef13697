using System.Collections.ObjectModel;
using Model.HotelService;
using Model.WareHouseService;

namespace Model
{
    /// <summary>
    /// Client of the warehouse service: each call goes to Service, which the start sets.
    /// </summary>
    public static partial class WareHouseConnect
    {
        public static IWareHouseService Service { get; set; }

        public static ObservableCollection<HUser> QueryHUser(THUser filter)
        {
            return Service.QueryHUser(filter);
        }
    }
}
