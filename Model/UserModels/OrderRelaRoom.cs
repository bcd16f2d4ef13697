namespace Model.UserModels
{
    /// <summary>
    /// One order of a check-in as SearchAllOrderRela returns it: its room and room type.
    /// </summary>
    public class OrderRelaRoom : NotifyObject
    {
        private string _roomNo;
        private string _roomNumber;
        private string _roomTypeTitle;

        public string RoomNo
        {
            get { return _roomNo; }
            set
            {
                _roomNo = value;
                RaisePropertyChanged("RoomNo");
            }
        }

        /// <summary>the room number (the same as RoomNo)</summary>
        public string RoomNumber
        {
            get { return _roomNumber; }
            set
            {
                _roomNumber = value;
                RaisePropertyChanged("RoomNumber");
            }
        }

        public string RoomTypeTitle
        {
            get { return _roomTypeTitle; }
            set
            {
                _roomTypeTitle = value;
                RaisePropertyChanged("RoomTypeTitle");
            }
        }
    }
}
