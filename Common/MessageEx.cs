using System;

namespace Common
{
    /// <summary>
    /// Tells the parts of the program that show room states (the room-status board) that a
    /// room has changed, so that they read it again.
    /// </summary>
    public static class MessageEx
    {
        /// <summary>
        /// Raised with the room code of a room whose state changed. Handlers that touch the UI
        /// must marshal to their own dispatcher.
        /// </summary>
        public static event Action<string> RoomStateRefreshed;

        /// <summary>
        /// Announces that the room's state changed (e.g. after a check-in).
        /// </summary>
        public static void RefreshRoomStateEx(string roomCode)
        {
            if (string.IsNullOrEmpty(roomCode))
            {
                return;
            }

            Action<string> handler = RoomStateRefreshed;
            if (handler != null)
            {
                handler(roomCode);
            }
        }
    }
}
