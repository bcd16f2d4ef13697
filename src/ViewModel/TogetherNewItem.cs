using Common.ViewModelBase;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// One companion (同住人) row of the companion dialog.
    /// </summary>
    public class TogetherNewItem : BaseViewModel
    {
        private TUGuest _tuGuest;

        public TogetherNewItem(TUGuest tuGuest)
        {
            this._tuGuest = tuGuest;
        }

        /// <summary>
        /// The companion.
        /// </summary>
        public TUGuest TuGuest
        {
            get
            {
                return this._tuGuest;
            }
            set
            {
                this._tuGuest = value;
                this.RaisePropertyChanged("TuGuest");
            }
        }
    }
}
