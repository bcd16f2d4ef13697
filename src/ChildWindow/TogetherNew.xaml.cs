using System.ComponentModel;
using System.Windows;
using CheckIn.ViewModel;
using Model.UserService;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 同住人: edits the companions of one room row. The caller reads TogetherObc of the
    /// TogetherNewViewModel in DataContext after ShowDialog; unless the user confirms, it holds
    /// the companions the dialog was opened with.
    /// </summary>
    public partial class TogetherNew : RadWindow
    {
        private readonly TogetherNewViewModel _viewModel;

        private bool _confirmed;

        public TogetherNew(TUGuest[] companions)
        {
            InitializeComponent();
            _viewModel = new TogetherNewViewModel(companions);
            this.DataContext = _viewModel;
            this.Closing += TogetherNew_Closing;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Edits still open in a cell are written back before the rows are checked.
            TogetherGrid.CommitEdit();
            TogetherGrid.CommitEdit();
            if (_viewModel.Confirm())
            {
                _confirmed = true;
                this.Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Every way of closing other than OK (Cancel, Esc, the title bar) gives back the
        /// companions as they were.
        /// </summary>
        private void TogetherNew_Closing(object sender, CancelEventArgs e)
        {
            if (!_confirmed)
            {
                TogetherGrid.CancelEdit();
                _viewModel.Restore();
            }
        }
    }
}
