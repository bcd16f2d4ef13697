using System;
using System.Collections.ObjectModel;
using Model.RoomService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// Client of the room service: each call goes to Service, which the start sets.
    /// </summary>
    public static partial class RoomConnect
    {
        public static IRoomService Service { get; set; }

        public static TRRoomType[] SearchRRoomType(TRRoomType filter)
        {
            return Service.SearchRRoomType(filter);
        }

        public static ObservableCollection<BuildingCategory> SearchRBuilding(TRBuilding filter)
        {
            return Service.SearchRBuilding(filter);
        }

        /// <summary>
        /// The published, unlocked vacant rooms (of roomType if its code is set) that no repair plan
        /// and no reservation holds from start to end; selectRoomType "1" adds the rooms due out by start.
        /// </summary>
        public static TRRoom[] FilterRoom(DateTime start, DateTime end, TRRoomType roomType, string selectRoomType)
        {
            return Service.FilterRoom(start, end, roomType, selectRoomType);
        }

        public static TRRoom[] SearchRRoom(TRRoom filter)
        {
            return Service.SearchRRoom(filter);
        }

        public static ObservableCollection<TRRepairPlan> SearchRRepairPlan(TRRepairPlan filter)
        {
            return Service.SearchRRepairPlan(filter);
        }
    }
}
