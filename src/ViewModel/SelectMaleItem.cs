using Common.ViewModelBase;
using Model.HotelService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// One settlement type in the SelectMale list, ticked when it is billed to the team.
    /// </summary>
    public class SelectMaleItem : BaseViewModel
    {
        private bool _isCheck;

        public SelectMaleItem(THSettlement settlement, bool isCheck)
        {
            Settlement = settlement;
            _isCheck = isCheck;
        }

        public THSettlement Settlement { get; private set; }

        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                _isCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }
    }
}
