/*
 * Holds one room's row of the check-in window as a bindable object. It carries the room's identity
 * and state, the Bottom-prefixed guest and order, the lists of standards and rate plans with the
 * chosen entry of each, the companions, and, for a reservation, its DestineManagementBusModel.
 * Each setter stores its value and raises PropertyChanged under the property's own name on every
 * assignment. Only the companion list starts filled in; guest, order, both choice lists and the
 * reservation stay null until set.
 */
using System.Collections.ObjectModel;
using Model.UserService;

namespace Model.UserModels
{
    /// <summary>
    /// One room row of the check-in window (and the room it is opened for): the room, its guest,
    /// its order, its standard and rate plan, and its companions.
    /// </summary>
    public class CheckInRoomModel : NotifyObject
    {
        private int _id;
        private bool _isCheck;
        private string _roomCode;
        private string _roomNo;
        private string _roomType;
        private string _roomTypeCode;
        private string _status;
        private TUGuest _bottomTuGuest;
        private TUOrder _bottomTuOrder;
        /// <summary>
        /// The list of standards and the chosen standard are separate fields. Nothing here checks
        /// that BottomSelectCheckInStandard is one of BottomCheckInStandardObc, or clears it when
        /// the list is replaced.
        /// </summary>
        private ObservableCollection<CheckInStandard> _bottomCheckInStandardObc;
        private CheckInStandard _bottomSelectCheckInStandard;
        private ObservableCollection<string> _bottomHousePlanObc;
        private string _bottomSelectHousePlan;
        /// <summary>
        /// Created here so companions can be added without a null check. Replacing the list through
        /// the setter raises TuTogetherItem, but Add and Remove on the list raise only the
        /// collection's own events.
        /// </summary>
        private ObservableCollection<TUTogether> _tuTogetherItem = new ObservableCollection<TUTogether>();
        private DestineManagementBusModel _destineManagementBusModel;

        /// <summary>the room's id</summary>
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged("Id");
            }
        }

        /// <summary>ticked for the check-in</summary>
        public bool IsCheck
        {
            // Raises IsCheck even when the value is unchanged, unlike RoomClient.IsCheck, whose
            // Set raises only on a real change.
            get { return _isCheck; }
            set
            {
                _isCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }

        /// <summary>
        /// RoomCode, RoomNo and Id are separate values set by the caller; nothing here keeps them
        /// consistent.
        /// </summary>
        public string RoomCode
        {
            get { return _roomCode; }
            set
            {
                _roomCode = value;
                RaisePropertyChanged("RoomCode");
            }
        }

        public string RoomNo
        {
            get { return _roomNo; }
            set
            {
                _roomNo = value;
                RaisePropertyChanged("RoomNo");
            }
        }

        /// <summary>room-type title</summary>
        public string RoomType
        {
            // RoomType holds the shown title and RoomTypeCode the code; they are set separately
            // and are not kept in step here.
            get { return _roomType; }
            set
            {
                _roomType = value;
                RaisePropertyChanged("RoomType");
            }
        }

        public string RoomTypeCode
        {
            get { return _roomTypeCode; }
            set
            {
                _roomTypeCode = value;
                RaisePropertyChanged("RoomTypeCode");
            }
        }

        /// <summary>
        /// A free string; this type does not limit which state codes it takes.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        /// <summary>the room's guest</summary>
        public TUGuest BottomTuGuest
        {
            get { return _bottomTuGuest; }
            set
            {
                _bottomTuGuest = value;
                RaisePropertyChanged("BottomTuGuest");
            }
        }

        /// <summary>the room's order</summary>
        public TUOrder BottomTuOrder
        {
            get { return _bottomTuOrder; }
            set
            {
                _bottomTuOrder = value;
                RaisePropertyChanged("BottomTuOrder");
            }
        }

        /// <summary>
        /// Replacing the list raises BottomCheckInStandardObc so bound views pick up the new list.
        /// Changes made inside the list raise only the collection's own events.
        /// </summary>
        public ObservableCollection<CheckInStandard> BottomCheckInStandardObc
        {
            get { return _bottomCheckInStandardObc; }
            set
            {
                _bottomCheckInStandardObc = value;
                RaisePropertyChanged("BottomCheckInStandardObc");
            }
        }

        public CheckInStandard BottomSelectCheckInStandard
        {
            get { return _bottomSelectCheckInStandard; }
            set
            {
                _bottomSelectCheckInStandard = value;
                RaisePropertyChanged("BottomSelectCheckInStandard");
            }
        }

        /// <summary>rate plans (Constants.FJFA*)</summary>
        public ObservableCollection<string> BottomHousePlanObc
        {
            get { return _bottomHousePlanObc; }
            set
            {
                _bottomHousePlanObc = value;
                RaisePropertyChanged("BottomHousePlanObc");
            }
        }

        /// <summary>
        /// Holds the plan's string itself, not its position in BottomHousePlanObc; nothing here
        /// checks that it is in that list.
        /// </summary>
        public string BottomSelectHousePlan
        {
            get { return _bottomSelectHousePlan; }
            set
            {
                _bottomSelectHousePlan = value;
                RaisePropertyChanged("BottomSelectHousePlan");
            }
        }

        /// <summary>companions; never null after new</summary>
        public ObservableCollection<TUTogether> TuTogetherItem
        {
            get { return _tuTogetherItem; }
            set
            {
                _tuTogetherItem = value;
                RaisePropertyChanged("TuTogetherItem");
            }
        }

        /// <summary>the reservation, when the window checks one in</summary>
        public DestineManagementBusModel DestineManagementBusModel
        {
            get { return _destineManagementBusModel; }
            set
            {
                _destineManagementBusModel = value;
                RaisePropertyChanged("DestineManagementBusModel");
            }
        }
    }
}
