namespace Model.UserService
{
    /// <summary>
    /// A companion (随行客人) of the guest of a room.
    /// </summary>
    public class TUTogether : NotifyObject
    {
        private string _roomCodeField;
        private string _nameField;
        private string _spellField;
        private string _order_noField;

        public string _roomCode { get { return _roomCodeField; } set { Set(ref _roomCodeField, value, "_roomCode"); } }
        public string _name { get { return _nameField; } set { Set(ref _nameField, value, "_name"); } }
        public string _spell { get { return _spellField; } set { Set(ref _spellField, value, "_spell"); } }
        /// <summary>the order of the room the companion stays in (set by the server at check-in)</summary>
        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
    }
}
