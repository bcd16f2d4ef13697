/*
 * Room-side calls of the client: room types, buildings with floors, rooms and repair plans, each
 * read by a filter object except FilterRoom.
 */
using System;
using System.Collections.ObjectModel;

namespace Model.RoomService
{
    /// <summary>
    /// The room service's contract: the operations the client calls.
    /// </summary>
    public partial interface IRoomService
    {
        TRRoomType[] SearchRRoomType(TRRoomType filter);

        /// <summary>
        /// The result comes back as BuildingCategory, not as TRBuilding.
        /// </summary>
        ObservableCollection<BuildingCategory> SearchRBuilding(TRBuilding filter);

        TRRoom[] FilterRoom(DateTime start, DateTime end, TRRoomType roomType, string selectRoomType);

        TRRoom[] SearchRRoom(TRRoom filter);

        ObservableCollection<TRRepairPlan> SearchRRepairPlan(TRRepairPlan filter);
    }
}
