using System;

namespace Common.Event
{
    /// <summary>
    /// A message handed to CustomShowMessage.ShowMessage.
    /// </summary>
    public class EventHandlerArgs : EventArgs
    {
        private string _message;

        /// <summary>the text shown to the operator</summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
