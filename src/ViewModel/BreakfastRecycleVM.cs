/*
 * Backs the breakfast voucher collection panel: setting Roomno loads that room's vouchers valid
 * today, and SaveCommand records a collected voucher after checking the amount against what is
 * still outstanding, then reloads the list so the next check sees the new row.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 早餐券回收: shows a room's vouchers of today and saves a collected (回收) voucher for it.
    /// </summary>
    public class BreakfastRecycleVM : BaseViewModel
    {
        string _roomno;

        int _num;

        string _remark;

        string _message;

        /// <summary>
        /// Starts as an empty collection, so Sum works before any room is set.
        /// </summary>
        ObservableCollection<TUBreakfastVoucher> _voucherList = new ObservableCollection<TUBreakfastVoucher>();

        RelayCommand _SaveCommand;

        public ICommand SaveCommand
        {
            get
            {
                // Created on first access and kept; the command parameter is ignored.
                return _SaveCommand ?? (
               _SaveCommand = new RelayCommand(param => this.Save()));
            }
        }

        /// <summary>
        /// The room's vouchers valid today, issued and collected.
        /// </summary>
        private void LoadVouchers()
        {
            this.VoucherList.Clear();
            // A blank room number leaves the list cleared in place; otherwise the list is replaced
            // through the setter by a new collection instance.
            if (!string.IsNullOrWhiteSpace(this.Roomno))
            {
                // The range runs from midnight today to 23:59:59, one second before tomorrow.
                TUBreakfastVoucher query = new TUBreakfastVoucher() { _roomNo = this.Roomno, _valid_date1 = DateTime.Today, _valid_date = DateTime.Today.AddDays(1).AddSeconds(-1) };
                // A page size of int.MaxValue fetches all of the day's vouchers in one page.
                this.VoucherList = UserConnect.SearchBreakfastVoucherPage(query, new PageUtil { _pageIndex = Constants.PageIndex, _pagesize = int.MaxValue }).List;
            }
        }

        private int Sum(string state)
        {
            // A voucher without _num counts as 0.
            return this.VoucherList.Where(x => x._state == state).Sum(x => x._num ?? 0);
        }

        /// <summary>
        /// Saves a collected voucher for today, of at most what was issued to the room today and
        /// not yet collected.
        /// </summary>
        private void Save()
        {
            // Example: 4 issued and 1 already collected gives left 3, so Num must be 1 to 3. When
            // left is 0, every Num fails and the message reads 1 至 0.
            int left = Sum(Constants.FFANG) - Sum(Constants.HSHOU);
            if (this.Num <= 0 || this.Num > left)
            {
                this.Message = string.Format("回收数量应为 1 至 {0} 张", left);
                return;
            }
            // Reaching this line means left is at least 1, so at least one issued voucher exists
            // and First cannot fail; its room number and standard name are copied.
            TUBreakfastVoucher issued = this.VoucherList.First(x => x._state == Constants.FFANG);
            UserConnect.SaveUBreakfastVoucher(new TUBreakfastVoucher()
            {
                _roomNo = issued._roomNo,
                _state = Constants.HSHOU,
                _num = this.Num,
                _valid_date = DateTime.Today,
                _createTime = DateTime.Now,
                _standardName = issued._standardName,
                _remark = this.Remark
            });
            // Num and Remark keep their values after a save; only the list and Message change.
            this.LoadVouchers();
            this.Message = "回收成功";
        }

        public string Roomno
        {
            get { return _roomno; }
            set
            {
                _roomno = value;
                this.RaisePropertyChanged("Roomno");
                // Every assignment, even of the same room, reloads from the server.
                this.LoadVouchers();
            }
        }

        public int Num
        {
            get { return _num; }
            set
            {
                _num = value;
                this.RaisePropertyChanged("Num");
            }
        }

        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                this.RaisePropertyChanged("Message");
            }
        }

        public ObservableCollection<TUBreakfastVoucher> VoucherList
        {
            get { return _voucherList; }
            set
            {
                _voucherList = value;
                this.RaisePropertyChanged("VoucherList");
            }
        }
    }
}
