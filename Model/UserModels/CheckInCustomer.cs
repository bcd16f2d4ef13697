/*
 * Carries the customer a check-in is made for, as one bindable object whose fields mean different
 * things depending on CustomerType. Each setter stores its value and raises PropertyChanged under
 * the property's own name, with no check that the value changed. Setting CustomerType does not
 * clear or change the other fields, so values left from an earlier type stay until overwritten.
 */
namespace Model.UserModels
{
    /// <summary>
    /// The customer of a check-in: CustomerType "1" member, "2" company, "3" agent, other = walk-in.
    /// </summary>
    public class CheckInCustomer : NotifyObject
    {
        private string _customerType;
        private string _customerCode;
        private string _custormerName;
        private string _custormerOther;
        private string _memberType;
        private string _standardCode;
        private string _archivesNo;

        /// <summary>
        /// For "1", the member fields apply: CustomerCode as the account, plus CustormerOther,
        /// MemberType and ArchivesNo. For "2" or "3", CustomerCode is the archive number or agent
        /// code, with StandardCode beside it.
        /// </summary>
        public string CustomerType
        {
            get { return _customerType; }
            set
            {
                _customerType = value;
                RaisePropertyChanged("CustomerType");
            }
        }

        /// <summary>member account / company archive number / agent code</summary>
        public string CustomerCode
        {
            get { return _customerCode; }
            set
            {
                _customerCode = value;
                RaisePropertyChanged("CustomerCode");
            }
        }

        /// <summary>
        /// The spelling CustormerName is also the PropertyChanged name, so bindings must use it
        /// exactly as written.
        /// </summary>
        public string CustormerName
        {
            get { return _custormerName; }
            set
            {
                _custormerName = value;
                RaisePropertyChanged("CustormerName");
            }
        }

        /// <summary>member card number</summary>
        public string CustormerOther
        {
            get { return _custormerOther; }
            set
            {
                _custormerOther = value;
                RaisePropertyChanged("CustormerOther");
            }
        }

        /// <summary>TUMemberType._type_code</summary>
        public string MemberType
        {
            get { return _memberType; }
            set
            {
                _memberType = value;
                RaisePropertyChanged("MemberType");
            }
        }

        /// <summary>check-in standard of a company or agent</summary>
        public string StandardCode
        {
            get { return _standardCode; }
            set
            {
                _standardCode = value;
                RaisePropertyChanged("StandardCode");
            }
        }

        /// <summary>a member's guest archive number</summary>
        public string ArchivesNo
        {
            get { return _archivesNo; }
            set
            {
                _archivesNo = value;
                RaisePropertyChanged("ArchivesNo");
            }
        }
    }
}
