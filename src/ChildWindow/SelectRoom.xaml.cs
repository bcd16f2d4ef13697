using System;
using System.Windows;
using CheckIn.ViewModel;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// The room picker: shows the rooms SelectRoomViewModel finds for the request and lets the
    /// user tick them; OK hands the window (DataContext = the view model, whose
    /// SelectRoomClientObc holds the ticked rooms) to ReturnSelect and closes.
    /// </summary>
    public partial class SelectRoom : RadWindow
    {
        /// <summary>raised on OK, before the window closes; sender = this window</summary>
        public event EventHandler ReturnSelect;

        public SelectRoom(SelectRoomPar par)
        {
            InitializeComponent();
            DataContext = new SelectRoomViewModel(par);
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            EventHandler handler = ReturnSelect;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
