/*
 * Looks up orders, order links, reservations and reserved rooms through Service. Each call passes
 * one filter object and returns the service's collection unchanged.
 */
using System.Collections.ObjectModel;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    public static partial class UserConnect
    {
        public static ObservableCollection<TUOrder> SearchUOrder(TUOrder filter)
        {
            return Service.SearchUOrder(filter);
        }

        public static ObservableCollection<TUOrderRela> SearchUOrderRela(TUOrderRela filter)
        {
            return Service.SearchUOrderRela(filter);
        }

        /// <summary>
        /// Reservations; _in_time1 set = those whose stay includes that calendar day.
        /// </summary>
        public static ObservableCollection<TUReserve> SearchUReserve(TUReserve filter)
        {
            return Service.SearchUReserve(filter);
        }

        /// <summary>
        /// Takes a TUReserveRoom filter but returns ResserveRoomModel rows, whose _ReserveRoom
        /// setter swaps a null for an empty TUReserveRoom.
        /// </summary>
        public static ObservableCollection<ResserveRoomModel> SearchUReserveRoom(TUReserveRoom filter)
        {
            return Service.SearchUReserveRoom(filter);
        }
    }
}
