/*
 * Gives the data contracts change notification: each property setter passes its backing field to
 * Set, which stores the new value and raises PropertyChanged under the given name, but only when
 * the value differs.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Model
{
    /// <summary>
    /// Base of the service data contracts: raises PropertyChanged for each member whose value changes.
    /// </summary>
    public class NotifyObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, string propertyName)
        {
            // Equal values return early, so writing the same value again raises nothing.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // A local copy keeps the null check and the call on the same handler.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
