using System;
using System.Collections.ObjectModel;
using System.Windows;
using CheckIn.ViewModel;
using Model.HotelService;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 公付项目: picks the settlement types a company-paid team is billed for. On OK it raises
    /// ReturnSelect (sender = this window) with the choice in SelectMaleViewModel.SelectSysTypeObc;
    /// on cancel nothing is raised.
    /// </summary>
    public partial class SelectMale : RadWindow
    {
        public event EventHandler ReturnSelect;

        public SelectMale(ObservableCollection<THSettlement> current)
        {
            InitializeComponent();
            this.DataContext = new SelectMaleViewModel(current);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            ((SelectMaleViewModel)this.DataContext).Confirm();
            EventHandler handler = ReturnSelect;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
