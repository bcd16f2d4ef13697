namespace Model.UserService
{
    /// <summary>
    /// A room as the front-desk service knows it (its own copy of the room record).
    /// </summary>
    public class TRRoom : NotifyObject
    {
        private int? _idField;
        private string _room_codeField;
        private string _room_noField;
        private string _room_type_codeField;

        public int? _id { get { return _idField; } set { Set(ref _idField, value, "_id"); } }
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public string _room_no { get { return _room_noField; } set { Set(ref _room_noField, value, "_room_no"); } }
        public string _room_type_code { get { return _room_type_codeField; } set { Set(ref _room_type_codeField, value, "_room_type_code"); } }
    }
}
