/*
 * Describes one check-in standard as a bindable object: a code, a name and two optional values.
 * Each setter stores the value and raises PropertyChanged under the property's own name.
 */
using System;

namespace Model.UserModels
{
    /// <summary>
    /// A check-in standard as the windows offer it: OutTime = departure clock time, TimeLength =
    /// hours of an hourly plan.
    /// </summary>
    public class CheckInStandard : NotifyObject
    {
        private string _standardCode;
        private string _standardName;
        private DateTime? _outTime;
        private int? _timeLength;

        public string StandardCode
        {
            get { return _standardCode; }
            set
            {
                _standardCode = value;
                RaisePropertyChanged("StandardCode");
            }
        }

        public string StandardName
        {
            get { return _standardName; }
            set
            {
                _standardName = value;
                RaisePropertyChanged("StandardName");
            }
        }

        /// <summary>
        /// Nullable, so a standard may carry no departure time. Check HasValue before reading
        /// Value, or an InvalidOperationException is thrown.
        /// </summary>
        public DateTime? OutTime
        {
            get { return _outTime; }
            set
            {
                _outTime = value;
                RaisePropertyChanged("OutTime");
            }
        }

        /// <summary>
        /// Also nullable. An hourly plan of 3 hours has TimeLength 3, read as TimeLength.Value once
        /// HasValue is true.
        /// </summary>
        public int? TimeLength
        {
            get { return _timeLength; }
            set
            {
                _timeLength = value;
                RaisePropertyChanged("TimeLength");
            }
        }
    }
}
