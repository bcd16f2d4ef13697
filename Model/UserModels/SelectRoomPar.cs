using System;

namespace Model.UserModels
{
    /// <summary>
    /// What the room picker (SelectRoom) is asked for.
    /// </summary>
    public class SelectRoomPar
    {
        /// <summary>room type to show; null or empty = every type</summary>
        public string Roomtype_code { get; set; }

        /// <summary>start of the stay; when set, the server picks the rooms free from here for Days days</summary>
        public DateTime? BookTime { get; set; }

        /// <summary>number of days of the stay</summary>
        public int? Days { get; set; }

        /// <summary>with BookTime: "1" = vacant rooms plus rooms due out by then, other = vacant rooms only;
        /// without BookTime: "1" = vacant (VC/VD), "2" = occupied (OC/OD), other = any state</summary>
        public string SelectRoomType { get; set; }

        /// <summary>a room to leave out of the choices (without BookTime)</summary>
        public string RoomCode { get; set; }

        public bool IsTeam { get; set; }

        public bool IsLF { get; set; }

        public bool IsBook { get; set; }

        /// <summary>true = several rooms may be ticked; false = one room only</summary>
        public bool SelectBoxType { get; set; }

        /// <summary>check-in standard kind of the caller (1 normal, 2 hourly, 3 special)</summary>
        public int StandardType { get; set; }

        /// <summary>check-in standard code of the caller</summary>
        public string CheckInStandard { get; set; }
    }
}
