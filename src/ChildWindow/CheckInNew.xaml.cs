using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CheckIn.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Model.UserModels;
using Model.UserService;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 入住登记 (new check-in window) over CheckInNewVM. It closes on the view model's "Close"
    /// message and stops the view model's card-reader timer however it is closed.
    /// </summary>
    public partial class CheckInNew : RadWindow
    {
        private readonly CheckInNewVM _viewModel;

        /// <summary>
        /// Manual check-in: 1 opens the individual tab, 2 the team tab.
        /// </summary>
        public CheckInNew(int checkType)
        {
            InitializeComponent();
            _viewModel = new CheckInNewVM(checkType);
            this.Attach();
        }

        /// <summary>
        /// Check-in of a room chosen on the room board.
        /// </summary>
        public CheckInNew(CheckInRoomModel checkInRoom)
        {
            InitializeComponent();
            _viewModel = new CheckInNewVM(checkInRoom);
            this.Attach();
        }

        /// <summary>
        /// Check-in of a reservation.
        /// </summary>
        public CheckInNew(DestineManagementBusModel destine)
        {
            InitializeComponent();
            _viewModel = new CheckInNewVM(destine);
            this.Attach();
        }

        private void Attach()
        {
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow != this)
            {
                this.Owner = Application.Current.MainWindow;
            }
            this.DataContext = _viewModel;
            // The view model sends Send<string, CheckInNew>("Close") after a check-in and on
            // Cancel; it reaches every open CheckInNew.
            Messenger.Default.Register<string>(this, OnMessage);
            this.Closed += CheckInNew_Closed;
        }

        private void OnMessage(string message)
        {
            if (message == "Close")
            {
                this.Close();
            }
        }

        /// <summary>
        /// Every way of closing (check-in, Cancel, the title bar) stops the reader timer and
        /// drops the message registration.
        /// </summary>
        private void CheckInNew_Closed(object sender, EventArgs e)
        {
            _viewModel.StopTimerBeforeClosed();
            Messenger.Default.Unregister(this);
        }

        #region 宾客姓名联想

        /// <summary>
        /// Only what the user types looks for archived guests; text set by the view model does not.
        /// </summary>
        private void NameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (NameTextBox.IsKeyboardFocusWithin)
            {
                _viewModel.TextChanged(NameTextBox.Text ?? string.Empty);
            }
        }

        private void NameTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!_viewModel.IsOpenVm || GuestListView.Items.Count == 0)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Down:
                    if (GuestListView.SelectedIndex < GuestListView.Items.Count - 1)
                    {
                        GuestListView.SelectedIndex = GuestListView.SelectedIndex + 1;
                    }
                    e.Handled = true;
                    break;
                case Key.Up:
                    if (GuestListView.SelectedIndex > 0)
                    {
                        GuestListView.SelectedIndex = GuestListView.SelectedIndex - 1;
                    }
                    e.Handled = true;
                    break;
                case Key.Return:
                    if (GuestListView.SelectedItem != null)
                    {
                        this.PickGuest(GuestListView.SelectedItem as TUGuest);
                        e.Handled = true;
                    }
                    break;
                case Key.Escape:
                    _viewModel.IsOpenVm = false;
                    e.Handled = true;
                    break;
            }
            if (GuestListView.SelectedItem != null)
            {
                GuestListView.ScrollIntoView(GuestListView.SelectedItem);
            }
        }

        /// <summary>
        /// The pick is taken on mouse down, before the name box loses focus and closes the list.
        /// </summary>
        private void GuestListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ListViewItem item = ItemsControl.ContainerFromElement(GuestListView, e.OriginalSource as DependencyObject) as ListViewItem;
            if (item != null)
            {
                this.PickGuest(item.DataContext as TUGuest);
                e.Handled = true;
            }
        }

        private void PickGuest(TUGuest guest)
        {
            if (guest == null)
            {
                return;
            }
            _viewModel.ResetBind(guest, 0);
            _viewModel.IsOpenVm = false;
            NameTextBox.Focus();
            NameTextBox.SelectionStart = NameTextBox.Text.Length;
        }

        private void NameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            _viewModel.IsOpenVm = false;
        }

        #endregion

        #region 性别 / 证件类型

        /// <summary>
        /// A sex chosen by the user is written to the main guest (1 male, 2 female).
        /// </summary>
        private void SexComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SexModel sex = SexComboBox.SelectedItem as SexModel;
            if (sex != null && (SexComboBox.IsKeyboardFocusWithin || SexComboBox.IsDropDownOpen))
            {
                _viewModel.MainGuest._sex = sex.Id;
            }
        }

        /// <summary>
        /// An ID type chosen by the user is written to the main guest.
        /// </summary>
        private void CertTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CertModel cert = CertTypeComboBox.SelectedItem as CertModel;
            if (cert != null && (CertTypeComboBox.IsKeyboardFocusWithin || CertTypeComboBox.IsDropDownOpen))
            {
                _viewModel.MainGuest._cert_type = cert.CertType;
            }
        }

        #endregion

        #region 天数 / 预离

        /// <summary>
        /// The user changed the day count: departure = now + days.
        /// </summary>
        private void DayNumTextBox_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            ICommand command = _viewModel.OutDateChangCommand;
            if (command.CanExecute("1"))
            {
                command.Execute("1");
            }
        }

        /// <summary>
        /// The user picked a departure date (the converter keeps its time of day): the day count
        /// follows.
        /// </summary>
        private void OutDatePicker_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            ICommand command = _viewModel.OutDateChangCommand;
            if (command.CanExecute("2"))
            {
                command.Execute("2");
            }
        }

        #endregion

        #region 房间列表

        /// <summary>
        /// The grid's selection is mirrored into SelectCheckInLists, which the price change and
        /// the partial check-in act on.
        /// </summary>
        private void CheckInGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != CheckInGrid)
            {
                return;
            }
            _viewModel.SelectCheckInLists.Clear();
            foreach (object item in CheckInGrid.SelectedItems)
            {
                CTUCheckIn row = item as CTUCheckIn;
                if (row != null)
                {
                    _viewModel.SelectCheckInLists.Add(row);
                }
            }
        }

        /// <summary>
        /// Names typed into the grid are committed before the check-in command reads the rows.
        /// </summary>
        private void CheckInButton_Click(object sender, RoutedEventArgs e)
        {
            CheckInGrid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        #endregion
    }
}
