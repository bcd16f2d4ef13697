/*
 * A room record that serves both as the service's result and as the filter of SearchRRoom. Every
 * property raises PropertyChanged through NotifyObject.Set, and only when its value actually
 * changes. _room_type_code names the room's TRRoomType by that type's _room_type_code.
 */
namespace Model.RoomService
{
    /// <summary>
    /// A room. _room_state_inCode is a query member only: a list of quoted state codes such as 'VC','VD'. _publish 1 = on sale; _lock_room 1 = usable (not locked).
    /// </summary>
    public class TRRoom : NotifyObject
    {
        private string _room_codeField;
        private string _room_noField;
        private string _room_type_codeField;
        private string _buildingField;
        private string _floorField;
        private string _room_state_codeField;
        /// <summary>
        /// This is set only on a filter, and its value is one string with the quotes and commas
        /// included, not a collection.
        /// </summary>
        private string _room_state_inCodeField;
        /// <summary>
        /// _publish and _lock_room are nullable, so a test such as == 1 is false for null, and an
        /// unset room counts as neither on sale nor usable.
        /// </summary>
        private int? _publishField;
        private int? _lock_roomField;
        private int? _idField;
        private string _interface_codeField;

        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public string _room_no { get { return _room_noField; } set { Set(ref _room_noField, value, "_room_no"); } }
        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
        public string _building { get { return _buildingField; } set { Set(ref _buildingField, value, "_building"); } }
        public string _floor { get { return _floorField; } set { Set(ref _floorField, value, "_floor"); } }
        public string _room_state_code { get { return _room_state_codeField; } set { Set(ref _room_state_codeField, value, "_room_state_code"); } }
        public string _room_state_inCode { get { return _room_state_inCodeField; } set { Set(ref _room_state_inCodeField, value, "_room_state_inCode"); } }
        public int? _publish { get { return _publishField; } set { Set(ref _publishField, value, "_publish"); } }
        public int? _lock_room { get { return _lock_roomField; } set { Set(ref _lock_roomField, value, "_lock_room"); } }
        public int? _id { get { return _idField; } set { Set(ref _idField, value, "_id"); } }
        /// <summary>door-lock interface; empty = the room has no lock</summary>
        public string _interface_code { get { return _interface_codeField; } set { Set(ref _interface_codeField, value, "_interface_code"); } }
    }
}
