using System;
using Model.RoomService;

namespace Model.RoomModels
{
    /// <summary>
    /// What a door-lock card is made for: the room and the stay it opens for.
    /// </summary>
    public class DoorLockModel : NotifyObject
    {
        private TRRoom _trRoom;
        private DateTime? _checkInTime;
        private DateTime? _dueCheckOutTime;

        public TRRoom TrRoom
        {
            get { return _trRoom; }
            set
            {
                _trRoom = value;
                RaisePropertyChanged("TrRoom");
            }
        }

        /// <summary>the card opens from here</summary>
        public DateTime? CheckInTime
        {
            get { return _checkInTime; }
            set
            {
                _checkInTime = value;
                RaisePropertyChanged("CheckInTime");
            }
        }

        /// <summary>the card opens until here</summary>
        public DateTime? DueCheckOutTime
        {
            get { return _dueCheckOutTime; }
            set
            {
                _dueCheckOutTime = value;
                RaisePropertyChanged("DueCheckOutTime");
            }
        }
    }
}
