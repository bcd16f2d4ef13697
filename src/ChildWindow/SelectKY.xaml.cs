using System;
using System.Windows;
using System.Windows.Input;
using CheckIn.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 选择客源: picks a member, protocol unit or agent. On OK (or a double click) the picked row
    /// becomes SelectKyViewMode.SelectCustomer, ReturnSelect is raised (sender = this window)
    /// and the window closes; on cancel SelectCustomer stays empty (CustormerName null).
    /// </summary>
    public partial class SelectKY : RadWindow
    {
        public event EventHandler ReturnSelect;

        public SelectKY(GuestState guestState)
        {
            InitializeComponent();
            this.DataContext = new SelectKyViewMode(guestState);
            this.Loaded += delegate { KeywordBox.Focus(); };
        }

        private void Confirm()
        {
            SelectKyViewMode vm = (SelectKyViewMode)this.DataContext;
            if (!vm.Confirm())
            {
                return;
            }
            EventHandler handler = ReturnSelect;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            this.Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Confirm();
        }

        private void CustomerGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Confirm();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
