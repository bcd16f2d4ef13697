namespace Model.UserService
{
    /// <summary>
    /// The relation of an order to its check-in: _in_state "3" = room allotted (排房); _group_mark "1" = team, "2" = linked rooms (联房).
    /// </summary>
    public class TUOrderRela : NotifyObject
    {
        private string _order_noField;
        private string _in_stateField;
        private string _group_markField;

        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        public string _in_state { get { return _in_stateField; } set { Set(ref _in_stateField, value, "_in_state"); } }
        public string _group_mark { get { return _group_markField; } set { Set(ref _group_markField, value, "_group_mark"); } }
    }
}
