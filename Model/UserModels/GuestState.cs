namespace Model.UserModels
{
    /// <summary>
    /// What the customer picker (SelectKY) is opened for.
    /// </summary>
    public class GuestState : NotifyObject
    {
        private int _state;

        public int State
        {
            get { return _state; }
            set
            {
                _state = value;
                RaisePropertyChanged("State");
            }
        }
    }
}
