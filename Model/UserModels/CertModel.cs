/*
 * Holds one certificate type's code and name for binding. Each setter stores the value and raises
 * PropertyChanged with the property's name, even when the value is unchanged.
 */
namespace Model.UserModels
{
    /// <summary>
    /// A certificate type in a choice list (CertType = THSysConstant._second_value).
    /// </summary>
    public class CertModel : NotifyObject
    {
        private string _certType;
        private string _certName;

        /// <summary>
        /// The code is a string here, while CellLevelModel keeps its code as an int.
        /// </summary>
        public string CertType
        {
            get { return _certType; }
            set
            {
                _certType = value;
                RaisePropertyChanged("CertType");
            }
        }

        public string CertName
        {
            get { return _certName; }
            set
            {
                _certName = value;
                RaisePropertyChanged("CertName");
            }
        }
    }
}
