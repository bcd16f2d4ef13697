using System;
namespace Model.RoomService
{
    /// <summary>
    /// A repair plan of a room from _begin_time to _end_time; _state 2 = in repair. _where_time is a query member only: a moment the plan must cover.
    /// </summary>
    public class TRRepairPlan : NotifyObject
    {
        private string _room_codeField;
        private DateTime? _begin_timeField;
        private DateTime? _end_timeField;
        private int? _stateField;
        private DateTime? _where_timeField;

        public string _room_code { get { return _room_codeField; } set { Set(ref _room_codeField, value, "_room_code"); } }
        public DateTime? _begin_time { get { return _begin_timeField; } set { Set(ref _begin_timeField, value, "_begin_time"); } }
        public DateTime? _end_time { get { return _end_timeField; } set { Set(ref _end_timeField, value, "_end_time"); } }
        public int? _state { get { return _stateField; } set { Set(ref _stateField, value, "_state"); } }
        public DateTime? _where_time { get { return _where_timeField; } set { Set(ref _where_timeField, value, "_where_time"); } }
    }
}
