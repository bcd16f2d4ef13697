/*
 * A bindable call level made of a code and a name. Each setter stores its value and raises
 * PropertyChanged under its property's name on every assignment.
 */
namespace Model.UserModels
{
    /// <summary>
    /// A telephone call level in a choice list (codes 0-3).
    /// </summary>
    public class CellLevelModel : NotifyObject
    {
        private int _cellCode;
        private string _cellName;

        public int CellCode
        {
            get { return _cellCode; }
            set
            {
                _cellCode = value;
                // The string must match the property name for bindings to refresh, so renaming the
                // property means changing this string too.
                RaisePropertyChanged("CellCode");
            }
        }

        public string CellName
        {
            get { return _cellName; }
            set
            {
                _cellName = value;
                RaisePropertyChanged("CellName");
            }
        }
    }
}
