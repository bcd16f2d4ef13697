/*
 * Adds hourly-room and special-room lookups to RoomConnect. Each lookup hands its filter to
 * Service and returns the service's array unchanged.
 */
using Model.RoomService;

namespace Model.ServiceConnect
{
    public static partial class RoomConnect
    {
        /// <summary>
        /// Service must be set first; while it is null, each call here throws a
        /// NullReferenceException.
        /// </summary>
        public static TRHourRoom[] SearchRHourRoom(TRHourRoom filter)
        {
            return Service.SearchRHourRoom(filter);
        }

        public static TRHourRoomPrice[] SearchRHourRoomPrice(TRHourRoomPrice filter)
        {
            return Service.SearchRHourRoomPrice(filter);
        }

        public static TRSpecialRoom[] SearchRSpecialRoom(TRSpecialRoom filter)
        {
            return Service.SearchRSpecialRoom(filter);
        }

        public static TRSpecialRoomPrice[] SearchRSpecialRoomPrice(TRSpecialRoomPrice filter)
        {
            return Service.SearchRSpecialRoomPrice(filter);
        }
    }
}
