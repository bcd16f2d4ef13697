using System;
namespace Model.UserService
{
    /// <summary>
    /// A reservation arriving at _in_time for _daynum nights; _state "0" = still to check in. _in_time1 is a query member only: a day the stay must include.
    /// </summary>
    public class TUReserve : NotifyObject
    {
        private string _order_noField;
        private string _stateField;
        private DateTime? _in_timeField;
        private int? _daynumField;
        private DateTime? _in_time1Field;

        public string _order_no { get { return _order_noField; } set { Set(ref _order_noField, value, "_order_no"); } }
        public string _state { get { return _stateField; } set { Set(ref _stateField, value, "_state"); } }
        public DateTime? _in_time { get { return _in_timeField; } set { Set(ref _in_timeField, value, "_in_time"); } }
        public int? _daynum { get { return _daynumField; } set { Set(ref _daynumField, value, "_daynum"); } }
        public DateTime? _in_time1 { get { return _in_time1Field; } set { Set(ref _in_time1Field, value, "_in_time1"); } }
    }
}
