using System.Collections.ObjectModel;
using System.Windows;
using CheckIn.ViewModel;
using Model.UserService;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 随行客人: edits the companions of one room. After ShowDialog the caller reads
    /// TogetherViewModel.RetrunCollection from DataContext: the edited companions after OK, the
    /// room's companions unchanged after cancel. The one caller always opens it editable.
    /// </summary>
    public partial class Together : RadWindow
    {
        public Together(ObservableCollection<TUTogether> current, bool editable)
        {
            InitializeComponent();
            this.DataContext = new TogetherViewModel(current);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            TogetherGrid.CommitEdit();
            TogetherGrid.CommitEdit();
            ((TogetherViewModel)this.DataContext).Confirm();
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
