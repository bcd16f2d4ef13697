namespace Common
{
    /// <summary>
    /// The hotel's housekeeping settings, read from the signed-in hotel's record.
    /// </summary>
    public static class HousekeepSetControl
    {
        /// <summary>
        /// True when the hotel allows one ID number to occupy one room only
        /// (THHotel._same_room_control == 1).
        /// </summary>
        public static bool SameRoomControl()
        {
            Model.HotelService.THHotel hotel = User.GetHotel();
            return hotel != null && hotel._same_room_control == 1;
        }
    }
}
