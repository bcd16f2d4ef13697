/*
 * A modal window that collects check-in details for one or more rooms, built around a
 * CheckInViewModel created in the constructor and used as its DataContext. The type and
 * checkinType arguments choose how that view model is set up: from a room for type "1", or from
 * the passed checkInRoomModel for type "2". Picker dialogs (SelectRoom, SelectKY, SelectMale) hand
 * their results back through ReturnSelect events. Together is read after ShowDialog returns, and
 * the view model's timer is paused around it. The view model finishing check-in raises
 * CloseWindow, which closes this window and sets IsCheckIn.
 */
using System;
using System.Collections.ObjectModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CheckIn.ViewModel;
using Common;
using Model;
using Model.RoomModels;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using TRRoom = Model.RoomService.TRRoom;
using Telerik.Windows.Controls;
using Action = System.Action;

namespace CheckIn.ChildWindow
{
    public partial class CheckInWindow : RadWindow
    {
        /// <summary>
        /// Assigned only in the constructor's switch; every handler below reads or writes through
        /// it.
        /// </summary>
        private readonly CheckInViewModel checkInViewModel;
        private SelectKyViewMode _selectVm;
        /// <summary>
        /// Null or empty means the window is not tied to a room. It then disables card making and
        /// skips the first-row prefill, and it is passed on to SelectRoom.
        /// </summary>
        private string _roomCode;
        /// <summary>
        /// Shared two-second timer that hides the tip popup. Its Elapsed handler is attached once.
        /// </summary>
        private Timer timer = new Timer(2000);
        /// <summary>
        /// A Constants.ChInType value cast to int; it picks the constructor branch for type "1" and
        /// is passed to DeleteGuest.
        /// </summary>
        private int _checkinType = 0;
        /// <summary>
        /// Becomes true only through checkInViewModel_CloseWindow; closing with the close button or
        /// title bar leaves it false.
        /// </summary>
        public bool IsCheckIn = false;

        public CheckInWindow(string roomCode, CheckInRoomModel checkInRoomModel, string type,int checkinType=0)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _roomCode = roomCode;
            _checkinType = checkinType;
            // Taken from HotelConnect, so the check-out picker's earliest date follows that source
            // rather than the local clock.
            var date = HotelConnect.GetDateTime();
            CheckOutDateTimePicker.DisplayDateStart = date;
            // Key-card making is on only for a window opened on a given room.
            Makecard.IsEnabled = !string.IsNullOrEmpty(roomCode);
            // Type "1" sets up plain, team or room-prefilled check-in according to checkinType.
            // Type "2" stores checkInRoomModel as BookingPar and runs BookingInit.
            switch (type)
            {
                case "1":
                    if (checkinType == (int)Constants.ChInType.checkIn)
                    {
                        checkInViewModel = new CheckInViewModel(roomCode, type);
                        checkInViewModel.CloseWindow += checkInViewModel_CloseWindow;
                        CheckButton.IsChecked = true;
                    }
                    else if (checkinType == (int)Constants.ChInType.teamCheckIn)
                    {
                        checkInViewModel = new CheckInViewModel(roomCode, type);
                        checkInViewModel.CloseWindow += checkInViewModel_CloseWindow;
                        // Team check-in flags the view model but still checks the individual
                        // toggle; the team panel appears only when TeamCheckButton is checked.
                        checkInViewModel.IsTeam = true;
                        CheckButton.IsChecked = true;
                    }
                    else
                    {
                        checkInViewModel = new CheckInViewModel(roomCode, type);
                        checkInViewModel.CloseWindow += checkInViewModel_CloseWindow;
                        // Any other checkinType value with a room code copies that room's identity
                        // into row 0, which must already exist in CheckInRoomModelObc after
                        // construction.
                        if (!string.IsNullOrEmpty(_roomCode))
                        {
                            checkInViewModel.CheckInRoomModelObc[0].IsCheck = true;
                            checkInViewModel.CheckInRoomModelObc[0].RoomNo = checkInRoomModel.RoomNo;
                            checkInViewModel.CheckInRoomModelObc[0].RoomType = checkInRoomModel.RoomType;
                            checkInViewModel.CheckInRoomModelObc[0].RoomCode = checkInRoomModel.RoomCode;
                            checkInViewModel.CheckInRoomModelObc[0].RoomTypeCode = checkInRoomModel.RoomTypeCode;
                            checkInViewModel.SelectHousePlan.Equals(Constants.FJFASGFJ);
                            checkInViewModel.CheckInRoomModelObc[0].Id = checkInRoomModel.Id;
                        }
                    }
                    break;
                case "2":
                    checkInViewModel = new CheckInViewModel(roomCode, type);
                    checkInViewModel.CloseWindow += checkInViewModel_CloseWindow;
                    checkInViewModel.BookingPar = checkInRoomModel;
                    // A room code plus _isgroup == 1 on the reserve switches to team mode. The
                    // team model is created, its name is seeded from the reserve's group name, and
                    // the team panel is shown instead of the individual one.
                    if (!string.IsNullOrEmpty(_roomCode) && checkInRoomModel.DestineManagementBusModel._Reserve._isgroup == 1)
                    {
                        checkInViewModel.IsTeam = true;
                        checkInViewModel.InitTeamMale();
                        checkInViewModel.TuTeamModel._team_name = checkInRoomModel.DestineManagementBusModel._Reserve._groupname;
                        TeamCheckinSv.Visibility = Visibility.Visible;
                        CheckinSv.Visibility = Visibility.Collapsed;
                    }
                    // Called after the team setup above, so it runs with IsTeam and TuTeamModel
                    // already in place for group bookings.
                    checkInViewModel.BookingInit();
                    break;
                default:
                    break;
            }
            this.DataContext = checkInViewModel;
            // For credit check-in, the price, stay length, check-out date, room selection,
            // standard, channel and customer controls are locked, and the individual toggle is
            // forced on. Otherwise those controls are enabled.
            if (checkInViewModel.IsCreditCheckIn)
            {
                TeamCheckButton.IsEnabled = false;
                CheckButton.IsChecked = true;
                roomPrice.IsEnabled = false;
                SelectRoomPrice.IsEnabled = false;
                DayNum.IsEnabled = false;
                CheckOutDateTimePicker.IsEnabled = false;
                SelectButton.IsEnabled = false;
                SelectStandard.IsEnabled = false;
                BtnHourStandard.IsEnabled = false;
                BtnNormalStandard.IsEnabled = false;
                BtnPreferentialStandard.IsEnabled = false;
                CombChannel.IsEnabled = false;
                TxtCustomer.IsEnabled = false;
            }
            else
            {
                TeamCheckButton.IsEnabled = true;
                SelectRoomPrice.IsEnabled = true;
                DayNum.IsEnabled = true;
                CheckOutDateTimePicker.IsEnabled = true;
                SelectButton.IsEnabled = true;
                SelectStandard.IsEnabled = true;
                BtnHourStandard.IsEnabled = true;
                BtnNormalStandard.IsEnabled = true;
                BtnPreferentialStandard.IsEnabled = true;
                CombChannel.IsEnabled = true;
                TxtCustomer.IsEnabled = true;
            }
        }

        private void checkInViewModel_CloseWindow(object sender, EventArgs e)
        {
            this.Close();
            IsCheckIn = true;
        }


        /// <summary>
        /// Handles both toggles and shows the panel of whichever one is checked. The null checks
        /// return early while either named panel is still unassigned, which can happen if the event
        /// fires during XAML loading. Each time the team toggle is checked, InitTeamMale runs
        /// again.
        /// </summary>
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            if (CheckButton.IsChecked == true)
            {
                if (CheckinSv == null || TeamCheckinSv == null) return;
                CheckinSv.Visibility = Visibility.Visible;
                TeamCheckinSv.Visibility = Visibility.Collapsed;
            }
            else if (TeamCheckButton.IsChecked == true)
            {
                if (CheckinSv == null || TeamCheckinSv == null) return;
                checkInViewModel.InitTeamMale();
                TeamCheckinSv.Visibility = Visibility.Visible;
                CheckinSv.Visibility = Visibility.Collapsed;
            }
        }

        private void RadButton_SelectRoomClick(object sender, RoutedEventArgs e)
        {
            // The picker receives the order's day count, the current standard type and code, and
            // this window's room code. The chosen rooms come back through selectRoom_ReturnSelect,
            // not from ShowDialog.
            SelectRoom selectRoom = new SelectRoom(new SelectRoomPar
            {
                SelectBoxType = true,
                SelectRoomType = "2",
                BookTime = DateTime.Now,
                Days = checkInViewModel.TuOrder._days,
                StandardType = checkInViewModel.GetStandardype(),
                CheckInStandard = checkInViewModel.SelectCheckInStandard.StandardCode,
                RoomCode = _roomCode
            });
            selectRoom.ReturnSelect += selectRoom_ReturnSelect;
            selectRoom.Owner = this;
            selectRoom.ShowDialog();
        }

        void selectRoom_ReturnSelect(object sender, EventArgs e)
        {
            SelectRoom selectRoom = sender as SelectRoom;
            if (selectRoom != null)
            {
                SelectRoomViewModel selectRoomViewModel = selectRoom.DataContext as SelectRoomViewModel;
                if (selectRoomViewModel != null)
                {
                    SelectButton.IsEnabled = true;
                    // Re-enables the room button and hands the picker's selected rooms to the view
                    // model.
                    checkInViewModel.InitSelectRoom(selectRoomViewModel.SelectRoomClientObc);
                }
            }
        }

        private void RadButton_Click_SelectKy(object sender, RoutedEventArgs e)
        {
            // State 1 is passed to the guest picker as given; the selection is read in
            // selectVm_ReturnSelect.
            SelectKY selectGuest = new SelectKY(new GuestState()
            {
                State = 1
            });
            selectGuest.ReturnSelect += selectVm_ReturnSelect;
            selectGuest.Owner = this;
            selectGuest.ShowDialog();
        }

        void selectVm_ReturnSelect(object sender, EventArgs e)
        {
            SelectKY selectKY = sender as SelectKY;
            if (selectKY != null)
            {
                SelectKyViewMode selectKyViewMode = selectKY.DataContext as SelectKyViewMode;
                if (selectKyViewMode != null)
                {
                    checkInViewModel.SelectCustomer = (selectKyViewMode).SelectCustomer;
                }
            }
            // Runs even when the sender or its DataContext is not the expected type, using
            // whatever SelectCustomer already holds.
            checkInViewModel.ChangedCust();
        }

        /// <summary>
        /// Edits the companions of the room row whose button was clicked.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The view model's timer stays stopped while the modal Together dialog is open and is
            // restarted at StartTimer.
            checkInViewModel.StopTimerBeforeClosed();
            CheckInRoomModel checkInRoomModel = ((RadButton)sender).DataContext as CheckInRoomModel;
            Together together = new Together(checkInRoomModel.TuTogetherItem, true);
            together.ShowDialog();
            TogetherViewModel viewModel = together.DataContext as TogetherViewModel;
            if (viewModel != null)
            {
                ObservableCollection<TogetherModel> _TogetherCollection = viewModel.RetrunCollection;
                // The row's list is rebuilt from the dialog's collection, keeping only entries
                // marked IsSave. If the DataContext is not a TogetherViewModel, the list is left
                // untouched.
                checkInRoomModel.TuTogetherItem.Clear();
                foreach (TogetherModel togetherModel in _TogetherCollection)
                {
                    if (togetherModel.IsSave)
                    {
                        checkInViewModel.AddTogether(checkInRoomModel, togetherModel);
                    }
                }
            }
            checkInViewModel.StartTimer();

        }

        /// <summary>
        /// Arrow keys move through the guest results and Return picks the selected guest; nothing
        /// happens while the grid is empty. From index -1, Down selects row 0, and Up from row 0
        /// sets -1, which clears the selection.
        /// </summary>
        private void SearchTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (GuestGridView.Items.Count > 0)
            {
                if (e.Key == Key.Down)
                {
                    GuestGridView.SelectedIndex = GuestGridView.SelectedIndex + 1;
                }
                else if (e.Key == Key.Up)
                {
                    // With nothing selected, Up does nothing and the scroll step below is skipped
                    // as well.
                    if (GuestGridView.SelectedIndex < 0)
                    {
                        return;
                    }
                    GuestGridView.SelectedIndex = GuestGridView.SelectedIndex - 1;
                }
                else if (e.Key == Key.Return)
                {
                    if (GuestGridView.SelectedIndex >= 0)
                    {
                        checkInViewModel.SelectGuest(GuestGridView.SelectedItem as TUGuest);
                        // Puts the caret at the end of the search text after the pick, so further
                        // typing appends.
                        SearchTextBox.SelectionStart = SearchTextBox.Text.Length;
                    }
                }
                if (GuestGridView.SelectedItem != null)
                {
                    // Keeps the newly selected row visible after keyboard movement.
                    GuestGridView.ScrollIntoView(GuestGridView.SelectedItem);
                }
            }
        }

        private void GuestGridView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            checkInViewModel.SelectGuest(GuestGridView.SelectedItem as TUGuest);
            SearchTextBox.SelectionStart = SearchTextBox.Text.Length;
        }

        private void SearchTextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Clears the view model's IsOpenVm flag whenever the search box loses focus.
            checkInViewModel.IsOpenVm = false;
        }

        private void SelectModel_OnClick(object sender, RoutedEventArgs e)
        {
            // The picker starts from the current SelectSysTypeObc, and on ReturnSelect its
            // collection replaces the view model's.
            SelectMale selectMale = new SelectMale(checkInViewModel.SelectSysTypeObc);
            selectMale.ReturnSelect += selectMale_ReturnSelectModel;
            selectMale.Owner = this;
            selectMale.ShowDialog();
        }

        void selectMale_ReturnSelectModel(object sender, EventArgs e)
        {
            SelectMale selectMale = sender as SelectMale;
            if (selectMale != null)
            {
                SelectMaleViewModel selectMaleViewModel = selectMale.DataContext as SelectMaleViewModel;
                if (selectMaleViewModel != null)
                {
                    checkInViewModel.SelectSysTypeObc = selectMaleViewModel.SelectSysTypeObc;
                }

            }

        }

        private void DelButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Passes the clicked row and the checkinType this window was opened with.
            checkInViewModel.DeleteGuest(((RadButton)sender).DataContext as CheckInRoomModel, _checkinType);
        }

        /// <summary>
        /// A key-up on the attached element opens the tip popup and starts the two-second timer.
        /// Removing the handler before adding it keeps exactly one Elapsed subscription no matter
        /// how many keys are pressed.
        /// </summary>
        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            tipPopup.IsOpen = true;
            timer.Elapsed -= timer_Elapsed;
            timer.Elapsed += timer_Elapsed;
            timer.Start();
            e.Handled = true;
        }

        /// <summary>
        /// Elapsed runs off the UI thread, so the popup is closed through the window's Dispatcher.
        /// Stop makes each start fire only once.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Stop();
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ClosePopup));
        }

        void ClosePopup()
        {
            tipPopup.IsOpen = false;
        }

        /// <summary>
        /// selectTem is enabled only when the chosen TUMaleModel has _code "0". A null or
        /// non-TUMaleModel selection leaves selectTem unchanged.
        /// </summary>
        private void RadComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TUMaleModel tuMaleModel = selectCb.SelectedItem as TUMaleModel;
            if (tuMaleModel == null) return;
            if (tuMaleModel._code == "0")
            {
                selectTem.IsEnabled = true;
            }
            else
            {
                selectTem.IsEnabled = false;
            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without completing check-in; the PreviewClosed handler still stops the view
            // model's timer.
            this.Close();
        }

        /// <summary>
        /// 制门锁卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadButton_MakeLockCard_Click(object sender, RoutedEventArgs e)
        {
            var doorLockModel = new DoorLockModel();
            // Looks up the room by the view model's RoomCode and uses the first match, so the
            // search must return at least one room. This button is enabled only when the window
            // was opened with a room code.
            var trRooms = RoomConnect.SearchRRoom(new TRRoom()
                {
                    _room_code = checkInViewModel.RoomCode,
                });
            doorLockModel.TrRoom = trRooms[0];
            // The card validity comes from the order's check-in and due check-out times as they
            // stand when the button is pressed.
            doorLockModel.CheckInTime = checkInViewModel.TuOrder._check_in_time;
            doorLockModel.DueCheckOutTime = checkInViewModel.TuOrder._due_check_out_time;
            DoorLockProcess.ShowDoorLockUI(doorLockModel, 0);
        }

        private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            // Runs as the window starts closing, so the view model's timer is stopped on every
            // close path, including CloseWindow and the close button.
            checkInViewModel.StopTimerBeforeClosed();
        }
    }
}
