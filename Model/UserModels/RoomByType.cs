using System.Collections.Generic;

namespace Model.UserModels
{
    /// <summary>
    /// One floor's row in the room picker.
    /// </summary>
    public class RoomByType
    {
        /// <summary>building title; set on the first floor row of each building only</summary>
        public string Buliding { get; set; }

        /// <summary>floor title</summary>
        public string Layer { get; set; }

        public List<RoomClient> RoomList { get; set; }

        /// <summary>true when no room of the floor is left after the room-type filter</summary>
        public bool IsEmpty { get; set; }
    }
}
