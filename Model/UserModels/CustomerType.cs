/*
 * Pairs a customer-kind code with its shown name for a choice list. Each setter stores its value
 * and raises PropertyChanged with the property's name.
 */
namespace Model.UserModels
{
    /// <summary>
    /// A kind of customer in a choice list.
    /// </summary>
    public class CustomerType : NotifyObject
    {
        private string _custType;
        private string _custName;

        /// <summary>
        /// The code is a string, so "1" and "01" count as different kinds.
        /// </summary>
        public string CustType
        {
            get { return _custType; }
            set
            {
                _custType = value;
                RaisePropertyChanged("CustType");
            }
        }

        public string CustName
        {
            get { return _custName; }
            set
            {
                _custName = value;
                RaisePropertyChanged("CustName");
            }
        }
    }
}
