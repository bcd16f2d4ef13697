namespace Model.UserService
{
    /// <summary>
    /// A room of a reservation (_main_order_no = the reservation's _order_no); _state "0" = still to check in; a null _room_code = no room assigned yet.
    /// </summary>
    public class TUReserveRoom : NotifyObject
    {
        private string _main_order_noField;
        private string _stateField;
        private string _roomtype_codeField;
        private string _room_codeField;

        public string _main_order_no { get { return _main_order_noField; } set { Set(ref _main_order_noField, value, "_main_order_no"); } }
        public string _state { get { return _stateField; } set { Set(ref _stateField, value, "_state"); } }
        public string _roomtype_code { get { return _roomtype_codeField; } set { Set(ref _roomtype_codeField, value, "_roomtype_code"); } }
        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
    }
}
