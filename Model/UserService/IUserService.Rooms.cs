using System.Collections.ObjectModel;
using Model.UserModels;

namespace Model.UserService
{
    /// <summary>
    /// Orders and reservations, as the room picker reads them.
    /// </summary>
    public partial interface IUserService
    {
        ObservableCollection<TUOrder> SearchUOrder(TUOrder filter);

        ObservableCollection<TUOrderRela> SearchUOrderRela(TUOrderRela filter);

        ObservableCollection<TUReserve> SearchUReserve(TUReserve filter);

        ObservableCollection<ResserveRoomModel> SearchUReserveRoom(TUReserveRoom filter);
    }
}
