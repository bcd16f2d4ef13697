using Common.ViewModelBase;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 备注: edits the remark of one room row. Cancel stays true unless the user confirms, so
    /// closing the dialog by the title bar keeps the old remark.
    /// </summary>
    public class RemarkMV : BaseViewModel
    {
        private bool _cancel = true;

        private string _txtremark;

        /// <summary>
        /// Opens with the row's current remark.
        /// </summary>
        public RemarkMV(string remark)
        {
            this._txtremark = remark;
        }

        /// <summary>
        /// True when the remark is not to be taken over.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set
            {
                this._cancel = value;
                this.RaisePropertyChanged("Cancel");
            }
        }

        /// <summary>
        /// The remark text.
        /// </summary>
        public string Txtremark
        {
            get
            {
                return this._txtremark;
            }
            set
            {
                this._txtremark = value;
                this.RaisePropertyChanged("Txtremark");
            }
        }
    }
}
