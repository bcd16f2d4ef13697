namespace Model.RoomService
{
    /// <summary>
    /// Hourly and special-price plans with their prices per room type, as check-in reads them.
    /// </summary>
    public partial interface IRoomService
    {
        TRHourRoom[] SearchRHourRoom(TRHourRoom filter);

        /// <summary>filter._room_code holds a room-type code.</summary>
        TRHourRoomPrice[] SearchRHourRoomPrice(TRHourRoomPrice filter);

        TRSpecialRoom[] SearchRSpecialRoom(TRSpecialRoom filter);

        /// <summary>filter._room_code holds a room-type code.</summary>
        TRSpecialRoomPrice[] SearchRSpecialRoomPrice(TRSpecialRoomPrice filter);
    }
}
