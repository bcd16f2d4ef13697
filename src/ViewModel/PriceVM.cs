using Common.ViewModelBase;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 改房价: the price dialog of the new check-in window. Plan 1 sets the selected rows to a hand
    /// price; plan 0 gives them back the standard price. The caller reads Issave, RoomPricePlan and
    /// Price after the dialog has closed.
    /// </summary>
    public class PriceVM : BaseViewModel
    {
        /// <summary>plan: a price set by hand</summary>
        public const int HandPricePlan = 1;

        private decimal? _price;

        private int _roomPricePlan = HandPricePlan;

        private bool _issave;

        private string _message;

        /// <summary>
        /// The dialog opens with the given price; 0 opens it empty.
        /// </summary>
        public PriceVM(int price)
        {
            if (price > 0)
            {
                this._price = price;
            }
        }

        /// <summary>
        /// The hand price.
        /// </summary>
        public decimal? Price
        {
            get
            {
                return this._price;
            }
            set
            {
                this._price = value;
                this.RaisePropertyChanged("Price");
            }
        }

        /// <summary>
        /// 1 = hand price, 0 = standard price.
        /// </summary>
        public int RoomPricePlan
        {
            get
            {
                return this._roomPricePlan;
            }
            set
            {
                this._roomPricePlan = value;
                this.RaisePropertyChanged("RoomPricePlan");
            }
        }

        /// <summary>
        /// True once the user saved; closing the dialog any other way leaves it false.
        /// </summary>
        public bool Issave
        {
            get
            {
                return this._issave;
            }
            set
            {
                this._issave = value;
                this.RaisePropertyChanged("Issave");
            }
        }

        /// <summary>
        /// Why the save was refused.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
                this.RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// A hand price must be given and not negative; the standard plan needs no price.
        /// </summary>
        public bool Save()
        {
            if (this._roomPricePlan == HandPricePlan && (this._price == null || this._price < 0))
            {
                this.Message = "请输入房价";
                return false;
            }
            this.Message = null;
            this.Issave = true;
            return true;
        }
    }
}
