/*
 * Bundles a reservation, its reserved rooms, the check-in standards offered for it and the one
 * chosen, as one bindable object. Both lists start empty rather than null, while the reservation
 * and the chosen standard stay null until set. Each setter raises PropertyChanged under the
 * property's name, which here starts with an underscore, so bindings must use names such as
 * _Reserve as written.
 */
using System.Collections.ObjectModel;
using Model.UserService;

namespace Model.UserModels
{
    /// <summary>
    /// A reservation with its rooms and check-in standards, as a check-in window takes it.
    /// </summary>
    public class DestineManagementBusModel : NotifyObject
    {
        private TUReserve _ReserveField;
        private ObservableCollection<ResserveRoomModel> _ReserveRoomListField = new ObservableCollection<ResserveRoomModel>();
        private ObservableCollection<CheckInStandard> _checkInStandardObc = new ObservableCollection<CheckInStandard>();
        private CheckInStandard _SelectStandardField;

        public TUReserve _Reserve
        {
            get { return _ReserveField; }
            set
            {
                _ReserveField = value;
                RaisePropertyChanged("_Reserve");
            }
        }

        public ObservableCollection<ResserveRoomModel> _ReserveRoomList
        {
            get { return _ReserveRoomListField; }
            set
            {
                _ReserveRoomListField = value;
                RaisePropertyChanged("_ReserveRoomList");
            }
        }

        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get { return _checkInStandardObc; }
            set
            {
                _checkInStandardObc = value;
                RaisePropertyChanged("CheckInStandardObc");
            }
        }

        /// <summary>
        /// Nothing here ties the chosen standard to CheckInStandardObc, or clears it when that list
        /// is replaced.
        /// </summary>
        public CheckInStandard _SelectStandard
        {
            get { return _SelectStandardField; }
            set
            {
                _SelectStandardField = value;
                RaisePropertyChanged("_SelectStandard");
            }
        }
    }
}
