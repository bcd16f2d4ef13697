/*
 * A special-price plan as the service returns it; TRSpecialRoomPrice rows with the same _plan_code
 * carry its price and deposit per room type.
 */
using System;

namespace Model.RoomService
{
    /// <summary>
    /// A special-price plan (特价); _limit_logo "1" = active; _out_time = departure clock time.
    /// </summary>
    public class TRSpecialRoom : NotifyObject
    {
        private string _plan_codeField;
        private string _plannameField;
        private DateTime? _out_timeField;
        /// <summary>
        /// _limit_logo is a string, so it is compared with "1", not with the number 1.
        /// </summary>
        private string _limit_logoField;

        public string _plan_code { get { return _plan_codeField; } set { Set(ref _plan_codeField, value, "_plan_code"); } }
        public string _planname { get { return _plannameField; } set { Set(ref _plannameField, value, "_planname"); } }
        public DateTime? _out_time { get { return _out_timeField; } set { Set(ref _out_timeField, value, "_out_time"); } }
        public string _limit_logo { get { return _limit_logoField; } set { Set(ref _limit_logoField, value, "_limit_logo"); } }
    }
}
