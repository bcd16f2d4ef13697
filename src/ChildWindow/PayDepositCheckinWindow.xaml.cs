using System.Collections.ObjectModel;
using System.Windows;
using CheckIn.ViewModel;
using Model.HotelModels;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 交押金: takes the deposit of a new order (order.PayDeposit is the suggested amount) and
    /// stores it through the server; closes once it is stored. Closing without it takes none.
    /// </summary>
    public partial class PayDepositCheckinWindow : RadWindow
    {
        public PayDepositCheckinWindow(AccountsOrder order, ObservableCollection<Accounts> accounts, string remark)
        {
            InitializeComponent();
            this.DataContext = new PayDepositCheckinViewModel(order, accounts, remark);
            this.Loaded += delegate
            {
                MoneyBox.Focus();
                MoneyBox.SelectAll();
            };
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (((PayDepositCheckinViewModel)this.DataContext).Save())
            {
                this.Close();
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
