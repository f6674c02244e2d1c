using System;

namespace Infragistics.WebUI.WebSchedule
{
    /// <summary>
    /// The base class for the ValueChanged events
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The calendar passed in; nothing here checks it for null.
        /// </summary>
        private WebCalendar calendar;
        private DateTime oldValue;
        private DateTime value;
        private bool cancel = false;

        /// <summary>
        /// Takes the new value before the old one, the reverse of the field order; callers must
        /// pass them in this order.
        /// </summary>
        internal ValueChangedEventArgs(WebCalendar calendar, DateTime value, DateTime oldValue)
        {
            this.calendar = calendar;
            this.oldValue = oldValue;
            this.value = value;
        }

        /// <summary>
        /// The calendar that raised the event
        /// </summary>
        public WebCalendar Calendar { get { return calendar; } }

        /// <summary>
        /// The calendar's old DateTime value before the event occurred
        /// </summary>
        public DateTime OldValue { get { return oldValue; } }

        /// <summary>
        /// The new value of the Calendar.
        /// Can be changed in an optional event handler.
        /// </summary>
        public DateTime Value
        {
            get { return value; }
            // A handler may replace the proposed new value; OldValue stays read-only.
            set { this.value = value; }
        }

        /// <summary>
        /// If set to true, the operation is cancelled
        /// </summary>
        public bool Cancel
        {
            get { return cancel; }
            // Only records the request; acting on it is left to whoever raised the event.
            set { cancel = value; }
        }
    }
}

/******************************************************************************/
/* Event Arguments for VisibleMonthChanged event                              */
/******************************************************************************/

namespace Infragistics.WebUI.WebSchedule
{
    /// <summary>
    /// The event arguments for the VisibleMonthChanged event.
    /// Should be created only by the calendar
    /// </summary>
    public class VisibleMonthChangedEventArgs : ValueChangedEventArgs
    {
        /// <summary>
        /// Adds no members; gives the month-change event its own argument type while reusing the
        /// old/new DateTime pair.
        /// </summary>
        internal VisibleMonthChangedEventArgs(WebCalendar calendar, DateTime value, DateTime oldValue)
            : base(calendar, value, oldValue) { }
    }
}
