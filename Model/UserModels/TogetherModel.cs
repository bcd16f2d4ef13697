/*
 * Pairs a TUTogether companion record with an IsSave flag for the companions editor; both setters
 * store the value and then call RaisePropertyChanged, even when the new value equals the old.
 */
using Model.UserService;

namespace Model.UserModels
{
    /// <summary>
    /// A companion in the companions editor; IsSave = kept.
    /// </summary>
    public class TogetherModel : NotifyObject
    {
        private TUTogether _together;
        private bool _isSave;

        public TUTogether Together
        {
            get { return _together; }
            set
            {
                _together = value;
                RaisePropertyChanged("Together");
            }
        }

        public bool IsSave
        {
            get { return _isSave; }
            set
            {
                _isSave = value;
                RaisePropertyChanged("IsSave");
            }
        }
    }
}
