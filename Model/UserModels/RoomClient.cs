using System.ComponentModel;
using Model.RoomService;

namespace Model.UserModels
{
    /// <summary>
    /// A room in the room picker: the room, the state shown and whether it is ticked.
    /// </summary>
    public class RoomClient : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private TRRoom _room;
        private string _rState;
        private bool _isCheck;
        private string _roomType;
        private TRRoomType _tRoomType;

        public TRRoom Room
        {
            get { return _room; }
            set
            {
                if (_room == value) return;
                _room = value;
                RaisePropertyChanged("Room");
            }
        }

        /// <summary>room-state code shown in the picker</summary>
        public string RState
        {
            get { return _rState; }
            set
            {
                if (_rState == value) return;
                _rState = value;
                RaisePropertyChanged("RState");
            }
        }

        /// <summary>ticked; raises "IsCheck" only when the value really changes</summary>
        public bool IsCheck
        {
            get { return _isCheck; }
            set
            {
                if (_isCheck == value) return;
                _isCheck = value;
                RaisePropertyChanged("IsCheck");
            }
        }

        /// <summary>room-type title</summary>
        public string RoomType
        {
            get { return _roomType; }
            set
            {
                if (_roomType == value) return;
                _roomType = value;
                RaisePropertyChanged("RoomType");
            }
        }

        public TRRoomType TRoomType
        {
            get { return _tRoomType; }
            set
            {
                if (_tRoomType == value) return;
                _tRoomType = value;
                RaisePropertyChanged("TRoomType");
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
