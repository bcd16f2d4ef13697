/*
 * Loads the deposits already stored for an order and lets the user enter a new one, which Save
 * sends to the server. The constructor runs once: it fills the amount from the order's PayDeposit,
 * picks the first pay way and fills Deposits by order number or else by relation code. Save parses
 * the amount, builds a TUDeposit that carries both keys, and reports the outcome through
 * CustomShowMessage. Deposits is filled only in the constructor, so a saved deposit does not
 * appear in it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Common;
using Common.Event;
using Common.ViewModelBase;
using Model.HotelModels;
using Model.ServiceConnect;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 交押金: takes the deposit of a new order (a room's order, or a team's master account by
    /// its relation code) and stores it through UserConnect.SaveUDeposit. The amount starts at
    /// the order's PayDeposit; Deposits lists what is already stored for the order.
    /// </summary>
    public class PayDepositCheckinViewModel : BaseViewModel
    {
        private readonly AccountsOrder _order;
        private ObservableCollection<TUDeposit> _deposits = new ObservableCollection<TUDeposit>();
        private string _money;
        private string _selectPayWay;
        private string _remark;

        public PayDepositCheckinViewModel(AccountsOrder order, ObservableCollection<Accounts> accounts, string remark)
        {
            // A null order becomes an empty one, so AccountText and LoadDeposits never dereference
            // null; that empty order has neither key, so no deposits are loaded.
            _order = order ?? new AccountsOrder();
            _remark = remark;
            // Formatting with the invariant culture matches the invariant parse in Save; a
            // PayDeposit of 500.5 becomes "500.5" even where the user's culture writes "500,5".
            _money = _order.PayDeposit == null ? "" : _order.PayDeposit.Value.ToString(CultureInfo.InvariantCulture);
            // PayWays builds a new list on every get, so this stores the text of the first entry,
            // not a reference into a shared list.
            _selectPayWay = PayWays[0];
            LoadDeposits();
        }

        /// <summary>
        /// 已交押金
        /// </summary>
        public ObservableCollection<TUDeposit> Deposits
        {
            get { return _deposits; }
        }

        /// <summary>
        /// 账户说明: room and guest, or the team's master account.
        /// </summary>
        public string AccountText
        {
            get
            {
                // GroupMark "2" is the team-account case and shows the group name in place of room
                // and order number.
                if (_order.GroupMark == "2")
                {
                    return _order.GroupName + " " + _order._name;
                }
                return _order._room_no + " " + _order._name + " " + _order._order_no;
            }
        }

        /// <summary>
        /// 押金金额
        /// </summary>
        public string Money
        {
            get { return _money; }
            set
            {
                _money = value;
                RaisePropertyChanged("Money");
            }
        }

        /// <summary>
        /// 付款方式
        /// </summary>
        public List<string> PayWays
        {
            get { return new List<string> { "现金", "银行卡", "微信", "支付宝" }; }
        }

        public string SelectPayWay
        {
            get { return _selectPayWay; }
            set
            {
                _selectPayWay = value;
                RaisePropertyChanged("SelectPayWay");
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged("Remark");
            }
        }

        private void LoadDeposits()
        {
            _deposits.Clear();
            // With neither key, no search is issued and Deposits stays empty.
            if (string.IsNullOrEmpty(_order._order_no) && string.IsNullOrEmpty(_order.RelaCode))
            {
                return;
            }
            TUDeposit filter = new TUDeposit();
            // The order number takes precedence; the relation code is used only when there is no
            // order number, so the filter never carries both.
            if (!string.IsNullOrEmpty(_order._order_no))
            {
                filter._order_no = _order._order_no;
            }
            else
            {
                filter._rela_code = _order.RelaCode;
            }
            foreach (TUDeposit deposit in UserConnect.SearchUDeposit(filter))
            {
                _deposits.Add(deposit);
            }
        }

        /// <summary>
        /// Stores the deposit; true when the server took it. Otherwise the reason is shown.
        /// </summary>
        public bool Save()
        {
            float money;
            // NumberStyles.Float allows a sign, decimal point and exponent but no thousands
            // separator: "1e3" reads as 1000, "1,000" is rejected, and zero or negative amounts
            // fail too.
            if (!float.TryParse(Money, NumberStyles.Float, CultureInfo.InvariantCulture, out money) || money <= 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请输入正确的押金金额！" });
                return false;
            }
            TUDeposit deposit = new TUDeposit
            {
                _order_no = _order._order_no,
                _rela_code = _order.RelaCode,
                _room_no = _order._room_no,
                _name = _order._name,
                _pay_way = SelectPayWay,
                _money = money,
                _remark = Remark,
                _creater = User.GetUser() == null ? null : User.GetUser()._name
            };
            string result = UserConnect.SaveUDeposit(deposit);
            // Any result other than Constants.SUCCESS is shown as the error text; a null result
            // falls back to the fixed failure message.
            if (result != Constants.SUCCESS)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = result ?? "押金保存失败" });
                return false;
            }
            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "押金已收取：" + money.ToString(CultureInfo.InvariantCulture) });
            return true;
        }
    }
}
