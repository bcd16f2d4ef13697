/*
 * The data contract of an hourly plan as the service returns it; each setter goes through
 * NotifyObject.Set, so bound views hear of changes.
 */
namespace Model.RoomService
{
    /// <summary>
    /// An hourly plan (钟点); _limit_logo "1" = active.
    /// </summary>
    public class TRHourRoom : NotifyObject
    {
        /// <summary>
        /// TRHourRoomPrice rows carry the same _z_code for this plan's price per room type.
        /// </summary>
        private string _z_codeField;
        private string _z_nameField;
        private int? _time_lengthField;
        private string _limit_logoField;

        public string _z_code { get { return _z_codeField; } set { Set(ref _z_codeField, value, "_z_code"); } }
        public string _z_name { get { return _z_nameField; } set { Set(ref _z_nameField, value, "_z_name"); } }
        /// <summary>hours</summary>
        public int? _time_length { get { return _time_lengthField; } set { Set(ref _time_lengthField, value, "_time_length"); } }
        public string _limit_logo { get { return _limit_logoField; } set { Set(ref _limit_logoField, value, "_limit_logo"); } }
    }
}
