using System;

namespace Model.HotelService
{
    /// <summary>
    /// A check-in standard (入住标准); _out_time = the departure clock time (date part unused).
    /// </summary>
    public class THStandard : NotifyObject
    {
        private string _standard_codeField;
        private string _standard_nameField;
        private DateTime? _out_timeField;

        public string _standard_code { get { return _standard_codeField; } set { Set(ref _standard_codeField, value, "_standard_code"); } }
        public string _standard_name { get { return _standard_nameField; } set { Set(ref _standard_nameField, value, "_standard_name"); } }
        public DateTime? _out_time { get { return _out_timeField; } set { Set(ref _out_timeField, value, "_out_time"); } }
    }
}
