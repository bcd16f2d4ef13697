using System.Collections.ObjectModel;

namespace Model.UserModels
{
    /// <summary>
    /// One room type in the room picker's summary of ticked rooms. Num is raised, because the
    /// picker counts up on a row that is already shown.
    /// </summary>
    public class ShowSelectRoom : NotifyObject
    {
        private string _roomType;
        private int _num;
        private ObservableCollection<RoomClient> _roomList = new ObservableCollection<RoomClient>();

        /// <summary>room-type title</summary>
        public string RoomType { get { return _roomType; } set { Set(ref _roomType, value, "RoomType"); } }

        /// <summary>number of ticked rooms of that type</summary>
        public int Num { get { return _num; } set { Set(ref _num, value, "Num"); } }

        public ObservableCollection<RoomClient> RoomList { get { return _roomList; } set { Set(ref _roomList, value, "RoomList"); } }
    }
}
