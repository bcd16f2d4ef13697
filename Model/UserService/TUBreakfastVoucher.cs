/*
 * Holds one breakfast voucher row, the type that SearchBreakfastVoucherPage pages through and
 * SaveUBreakfastVoucher stores: the room, two validity dates, a state, a count, a standard name,
 * the creation time and a remark.
 */
using System;

namespace Model.UserService
{
    public class TUBreakfastVoucher : NotifyObject
    {
        private string _roomNoField;
        private DateTime? _valid_date1Field;
        private DateTime? _valid_dateField;
        private string _stateField;
        /// <summary>
        /// _num is an int?, so a voucher read without a count holds null rather than 0, and a sum
        /// has to handle null.
        /// </summary>
        private int? _numField;
        private string _standardNameField;
        private DateTime? _createTimeField;
        private string _remarkField;

        /// <summary>
        /// Each property passes its own name to Set as a literal string, and nothing checks that
        /// string, so renaming a property means renaming the string too.
        /// </summary>
        public string _roomNo { get { return _roomNoField; } set { Set(ref _roomNoField, value, "_roomNo"); } }
        public DateTime? _valid_date1 { get { return _valid_date1Field; } set { Set(ref _valid_date1Field, value, "_valid_date1"); } }
        public DateTime? _valid_date { get { return _valid_dateField; } set { Set(ref _valid_dateField, value, "_valid_date"); } }
        public string _state { get { return _stateField; } set { Set(ref _stateField, value, "_state"); } }
        public int? _num { get { return _numField; } set { Set(ref _numField, value, "_num"); } }
        public string _standardName { get { return _standardNameField; } set { Set(ref _standardNameField, value, "_standardName"); } }
        public DateTime? _createTime { get { return _createTimeField; } set { Set(ref _createTimeField, value, "_createTime"); } }
        public string _remark { get { return _remarkField; } set { Set(ref _remarkField, value, "_remark"); } }
    }
}
