/*
 * Start window of the check-in module. It fills two combo boxes from the server: vacant rooms, and
 * reservations that already have rooms assigned. Each button then opens either the older
 * CheckInWindow or the newer CheckInNew dialog for a walk-in, the chosen vacant room or the chosen
 * reservation. Each combo item carries its server record in Tag, and SelectedRoomModel and
 * SelectedReserveModel turn that record into a CheckInRoomModel when a button is pressed. Both
 * dialogs are modal, and the lists are reloaded after every one closes, so rooms and reservations
 * taken in the meantime drop out.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CheckIn.ChildWindow;
using CheckIn.ViewModel;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;
using TRRoom = Model.RoomService.TRRoom;

namespace CheckIn
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // The breakfast panel gets its own view model and is loaded only here; later refreshes
            // of the check-in choices do not touch it.
            BreakfastManagementVM breakfastVM = new BreakfastManagementVM();
            Breakfast.DataContext = breakfastVM;
            breakfastVM.Refresh();
            RefreshCheckInChoices();
        }

        /// <summary>
        /// Fills the two choices from the server: the vacant rooms (VC, VD) and the open
        /// reservations (state "0") that have a room assigned and not yet checked in.
        /// </summary>
        public void RefreshCheckInChoices()
        {
            // Both lists are rebuilt from scratch, so the previous selection is lost and replaced
            // by the first item further down.
            VacantRoomBox.Items.Clear();
            // All rooms are fetched with an empty filter and narrowed here to the two vacant
            // states; each listed room costs one more server query for its type title.
            foreach (TRRoom room in RoomConnect.SearchRRoom(new TRRoom()).Where(r => r._room_state_code == Common.Constants.VC || r._room_state_code == Common.Constants.VD).OrderBy(r => r._room_no))
            {
                VacantRoomBox.Items.Add(new ComboBoxItem { Content = room._room_no + " " + RoomTypeTitle(room._room_type_code) + " " + room._room_state_code, Tag = room });
            }
            ReserveBox.Items.Clear();
            foreach (TUReserve reserve in UserConnect.SearchUReserve(new TUReserve { _state = "0" }))
            {
                // Each open reservation costs one more query for its open (state "0") rooms; the
                // reservation is listed only when at least one of those rooms already has a room
                // code.
                var rooms = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = reserve._order_no, _state = "0" });
                if (rooms.Any(r => !string.IsNullOrEmpty(r._ReserveRoom._room_code)))
                {
                    ReserveBox.Items.Add(new ComboBoxItem { Content = reserve._order_no + " " + reserve._name + (reserve._isgroup == 1 ? " (团队)" : ""), Tag = reserve });
                }
            }
            // Preselecting the first entry lets the buttons work without the user touching the
            // boxes; an empty box keeps no selection, and the buttons then show their message.
            if (VacantRoomBox.Items.Count > 0)
            {
                VacantRoomBox.SelectedIndex = 0;
            }
            if (ReserveBox.Items.Count > 0)
            {
                ReserveBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The room chosen in VacantRoomBox as a check-in room model (null when none is chosen).
        /// </summary>
        public CheckInRoomModel SelectedRoomModel()
        {
            ComboBoxItem item = VacantRoomBox.SelectedItem as ComboBoxItem;
            // Items added by RefreshCheckInChoices carry a TRRoom in Tag; the as-casts guard an
            // empty selection.
            TRRoom room = item == null ? null : item.Tag as TRRoom;
            if (room == null)
            {
                return null;
            }
            // A room without an id gives Id 0 through GetValueOrDefault; the type title is looked
            // up again rather than taken from the combo text.
            return new CheckInRoomModel
            {
                Id = room._id.GetValueOrDefault(),
                RoomCode = room._room_code,
                RoomNo = room._room_no,
                RoomTypeCode = room._room_type_code,
                RoomType = RoomTypeTitle(room._room_type_code)
            };
        }

        /// <summary>
        /// The reservation chosen in ReserveBox as a check-in room model (null when none is
        /// chosen): its first assigned room, with DestineManagementBusModel carrying the
        /// reservation, its rooms (number and type title filled in) and its standard.
        /// </summary>
        public CheckInRoomModel SelectedReserveModel()
        {
            ComboBoxItem item = ReserveBox.SelectedItem as ComboBoxItem;
            TUReserve reserve = item == null ? null : item.Tag as TUReserve;
            if (reserve == null)
            {
                return null;
            }
            // Unlike the query in RefreshCheckInChoices, this one has no state filter, so
            // _ReserveRoomList carries every room of the reservation, including rows whose state
            // is not "0".
            ObservableCollection<ResserveRoomModel> rooms = UserConnect.SearchUReserveRoom(new TUReserveRoom { _main_order_no = reserve._order_no });
            ResserveRoomModel first = null;
            TRRoom firstRoom = null;
            foreach (ResserveRoomModel r in rooms)
            {
                // Every row gets its type title; only rows with a room code also get a room
                // number, through one room lookup each.
                r._RoomTypeTitle = RoomTypeTitle(r._ReserveRoom._roomtype_code);
                if (!string.IsNullOrEmpty(r._ReserveRoom._room_code))
                {
                    TRRoom room = RoomConnect.SearchRRoom(new TRRoom { _room_code = r._ReserveRoom._room_code }).FirstOrDefault();
                    r._RoomNumber = room == null ? null : room._room_no;
                    // The first row in list order that has state "0" and whose room code resolves
                    // to a room becomes the room checked in. Example: row A with state other than
                    // "0", then row B open with its room found, gives B.
                    if (first == null && r._ReserveRoom._state == "0" && !string.IsNullOrEmpty(r._RoomNumber))
                    {
                        first = r;
                        firstRoom = room;
                    }
                }
            }
            // A reservation can pass the refresh filter and still end here with null, when none of
            // its open room codes resolves to a room; the caller then shows its message.
            if (first == null)
            {
                return null;
            }
            // _SelectStandard is null when the reservation yields no standard.
            ObservableCollection<CheckInStandard> standards = ReserveStandards(reserve);
            return new CheckInRoomModel
            {
                Id = firstRoom._id.GetValueOrDefault(),
                RoomCode = firstRoom._room_code,
                RoomNo = firstRoom._room_no,
                RoomTypeCode = firstRoom._room_type_code,
                RoomType = first._RoomTypeTitle,
                DestineManagementBusModel = new DestineManagementBusModel
                {
                    _Reserve = reserve,
                    _ReserveRoomList = rooms,
                    CheckInStandardObc = standards,
                    _SelectStandard = standards.FirstOrDefault()
                }
            };
        }

        /// <summary>
        /// The reservation's standard as check-in standards: a plain standard ("1" or none; the
        /// default member type's when the reservation names none), an hourly plan ("2") or a
        /// special plan ("3").
        /// </summary>
        private static ObservableCollection<CheckInStandard> ReserveStandards(TUReserve reserve)
        {
            ObservableCollection<CheckInStandard> standards = new ObservableCollection<CheckInStandard>();
            string code = reserve._standard;
            // Hourly ("2") and special ("3") plans are looked up by the reservation's standard
            // code as given, without the default fallback used below.
            if (reserve._standard_type == "2")
            {
                foreach (TRHourRoom h in RoomConnect.SearchRHourRoom(new TRHourRoom { _z_code = code }))
                {
                    standards.Add(new CheckInStandard { StandardCode = h._z_code, StandardName = h._z_name, TimeLength = h._time_length });
                }
                return standards;
            }
            if (reserve._standard_type == "3")
            {
                foreach (TRSpecialRoom s in RoomConnect.SearchRSpecialRoom(new TRSpecialRoom { _plan_code = code }))
                {
                    standards.Add(new CheckInStandard { StandardCode = s._plan_code, StandardName = s._planname, OutTime = s._out_time });
                }
                return standards;
            }
            // Only the plain path falls back to the default member type (_system_default "0") when
            // the reservation names no standard; if that gives none either, the list stays empty.
            if (string.IsNullOrEmpty(code))
            {
                TUMemberType type = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0" }).FirstOrDefault();
                code = type == null ? null : type._checkin_standard;
            }
            if (!string.IsNullOrEmpty(code))
            {
                foreach (THStandard s in HotelConnect.SearchHStandard(new THStandard { _standard_code = code }))
                {
                    standards.Add(new CheckInStandard { StandardCode = s._standard_code, StandardName = s._standard_name, OutTime = s._out_time });
                }
            }
            return standards;
        }

        private static string RoomTypeTitle(string roomTypeCode)
        {
            TRRoomType type = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
            // An unknown type falls back to its code, so the combo text and RoomType still show
            // something.
            return type == null ? roomTypeCode : type._room_type_title;
        }

        private void OpenCheckIn(string roomCode, CheckInRoomModel checkInRoomModel, string type, int checkinType)
        {
            // The dialog is modal; RefreshCheckInChoices runs only after it closes, so the boxes
            // show what is left.
            CheckInWindow window = new CheckInWindow(roomCode, checkInRoomModel, type, checkinType);
            window.ShowDialog();
            RefreshCheckInChoices();
        }

        private void WalkInSingle_Click(object sender, RoutedEventArgs e)
        {
            // Walk-ins pass no room code and no model, with type "1"; the single and team buttons
            // differ only in the ChInType value.
            OpenCheckIn("", null, "1", (int)Common.Constants.ChInType.checkIn);
        }

        private void WalkInTeam_Click(object sender, RoutedEventArgs e)
        {
            OpenCheckIn("", null, "1", (int)Common.Constants.ChInType.teamCheckIn);
        }

        private void VacantRoom_Click(object sender, RoutedEventArgs e)
        {
            CheckInRoomModel model = SelectedRoomModel();
            if (model == null)
            {
                MessageBox.Show("请选择空房");
                return;
            }
            // A vacant room uses type "1" like a walk-in, but passes its code and model, with
            // check-in type 0.
            OpenCheckIn(model.RoomCode, model, "1", 0);
        }

        private void Reserve_Click(object sender, RoutedEventArgs e)
        {
            CheckInRoomModel model = SelectedReserveModel();
            if (model == null)
            {
                MessageBox.Show("请选择已排房的预订单");
                return;
            }
            // A reservation passes type "2"; its model carries DestineManagementBusModel with the
            // reservation's rooms and standard.
            OpenCheckIn(model.RoomCode, model, "2", 0);
        }

        /// <summary>
        /// Opens the new check-in window and reloads the choices after it has closed.
        /// </summary>
        private void OpenCheckInNew(CheckInNew window)
        {
            window.ShowDialog();
            RefreshCheckInChoices();
        }

        private void NewWalkInSingle_Click(object sender, RoutedEventArgs e)
        {
            // The new dialog is told apart by the constructor used: an int for a walk-in (1
            // single, 2 team), a room model for a vacant room, a reservation model for a
            // reservation.
            OpenCheckInNew(new CheckInNew(1));
        }

        private void NewWalkInTeam_Click(object sender, RoutedEventArgs e)
        {
            OpenCheckInNew(new CheckInNew(2));
        }

        private void NewVacantRoom_Click(object sender, RoutedEventArgs e)
        {
            CheckInRoomModel model = SelectedRoomModel();
            if (model == null)
            {
                MessageBox.Show("请选择空房");
                return;
            }
            OpenCheckInNew(new CheckInNew(model));
        }

        private void NewReserve_Click(object sender, RoutedEventArgs e)
        {
            CheckInRoomModel model = SelectedReserveModel();
            if (model == null)
            {
                MessageBox.Show("请选择已排房的预订单");
                return;
            }
            // Only DestineManagementBusModel is passed; the room fields that SelectedReserveModel
            // filled in are not handed to this dialog.
            OpenCheckInNew(new CheckInNew(model.DestineManagementBusModel));
        }
    }
}
