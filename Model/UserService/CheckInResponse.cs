using System;
using System.Collections.Generic;

namespace Model.UserService
{
    /// <summary>
    /// The answer to CheckInNew.
    /// </summary>
    public class CheckInResponse : NotifyObject
    {
        private bool IsSuccessField;
        private string ResultField;
        private List<string> OrderNoListField;
        private DateTime? CheckinTimeField;
        private string RelaCodeField;
        private bool ThirdIsSuceessField;
        private string ThirdRemarkField;

        public bool IsSuccess { get { return IsSuccessField; } set { Set(ref IsSuccessField, value, "IsSuccess"); } }
        /// <summary>the message shown on success and on failure</summary>
        public string Result { get { return ResultField; } set { Set(ref ResultField, value, "Result"); } }
        /// <summary>the order made for each TUCheckIn sent, in the same order</summary>
        public List<string> OrderNoList { get { return OrderNoListField; } set { Set(ref OrderNoListField, value, "OrderNoList"); } }
        public DateTime? CheckinTime { get { return CheckinTimeField; } set { Set(ref CheckinTimeField, value, "CheckinTime"); } }
        /// <summary>the relation code shared by the orders of this check-in (the team key)</summary>
        public string RelaCode { get { return RelaCodeField; } set { Set(ref RelaCodeField, value, "RelaCode"); } }
        /// <summary>the credit-stay partner accepted the stay</summary>
        public bool ThirdIsSuceess { get { return ThirdIsSuceessField; } set { Set(ref ThirdIsSuceessField, value, "ThirdIsSuceess"); } }
        /// <summary>the partner's line for the slip</summary>
        public string ThirdRemark { get { return ThirdRemarkField; } set { Set(ref ThirdRemarkField, value, "ThirdRemark"); } }
    }
}
