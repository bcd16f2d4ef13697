using System.Collections.ObjectModel;
using Model.HotelService;

namespace Model.WareHouseService
{
    /// <summary>
    /// The warehouse service's contract: the operations the client calls.
    /// </summary>
    public partial interface IWareHouseService
    {
        /// <summary>The operators (staff users).</summary>
        ObservableCollection<HUser> QueryHUser(THUser filter);
    }
}
