namespace Common
{
    /// <summary>
    /// Tells the parts of the program that show room states (the room-status board) that a
    /// room has changed, so that they read it again. The board is part of the larger hotel
    /// program, not of this front-desk part, so here there is no one to tell.
    /// </summary>
    public static class MessageEx
    {
        /// <summary>
        /// Announces that the room's state changed (e.g. after a check-in).
        /// </summary>
        public static void RefreshRoomStateEx(string roomCode)
        {
        }
    }
}
