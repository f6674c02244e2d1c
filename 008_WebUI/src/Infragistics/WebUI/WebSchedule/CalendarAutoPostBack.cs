namespace Infragistics.WebUI.WebSchedule
{
    using System;
    using System.Web.UI;
	using System.ComponentModel;
	using Infragistics.WebUI.Design;

    /// <summary>
    /// Represents server-side events of a Infragistics.WebUI.WebSchedule.UltraWebCalendar
    /// </summary>
    public class CalendarAutoPostBack
    {
        /// <summary>
        /// These keys share the owner's StateBag with its other settings, so they must not collide
        /// with keys it already uses.
        /// </summary>
        internal const string MonthChangedID = "MonthID";
        internal const string ValueChangedID = "ValueID";

        private WebCalendar owner;

        /// <param name="owner">Must not be null. Used for accessing the viewstate</param>
        public CalendarAutoPostBack(WebCalendar owner)
        {
            // Rejected here because every property reads its state through the owner.
            if (owner == null)
                throw new ArgumentException("Null parameter in constructor of CalendarAutoPostBack is not allowed");

            this.owner = owner;
        }

        private StateBag ViewState
        {
            // Holds no state of its own: two instances with the same owner see the same values.
            get { return owner.GetBag(); }
        }

        /// <summary>
        /// When set to true, a ValueChanged event is raised on the server when the user clicks a date on the client.
        /// </summary>
        [NotifyParentProperty(true)]
		[LocalizedDescription("LD_CalendarAutoPostBack_ValueChanged")]
        [DefaultValue(false)]
        public bool ValueChanged
        {
            get
            {
                object val = ViewState[ValueChangedID];
                // A missing or non-bool entry reads as false, matching DefaultValue.
                return (val is bool) ? (bool)val : false;
            }
            set
            {
                ViewState[ValueChangedID] = value;
            }
        }

        /// <summary>
        /// When set to true, a VisibleMonthChanged event is raised on the server when the user changes the visible month on the client,
        /// e.g. clicks on the next arrow or on the combo and selects different month.
        /// </summary>
        [NotifyParentProperty(true)]
		[LocalizedDescription("LD_CalendarAutoPostBack_VisibleMonthChanged")]
        [DefaultValue(false)]
        public bool VisibleMonthChanged
        {
            get
            {
                object val = ViewState[MonthChangedID];
                return (val is bool) ? (bool)val : false;
            }
            set
            {
                ViewState[MonthChangedID] = value;
            }
        }

		/// <summary>
		/// Returns a string of the enabled events
		/// </summary>
		public override string ToString()
		{
			// Lists enabled options comma-separated, month first; both on gives
			// "VisibleMonthChanged, ValueChanged", none gives empty.
			string ret = string.Empty;
			if ( VisibleMonthChanged )
			{
				ret = "VisibleMonthChanged";
			}
			if ( ValueChanged )
			{
				if ( ret.Length > 0 )
				{
					ret += ", ";
				}
				ret += "ValueChanged";
			}
			return ret;
		}
		/// <summary>
		/// Resets the properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Removes the keys rather than storing false, so the defaults apply again and nothing
			// extra is saved.
			if ( ViewState[MonthChangedID] != null ) 
				ViewState.Remove( MonthChangedID );
			if ( ViewState[ValueChangedID] != null ) 
				ViewState.Remove( ValueChangedID );
		}

		internal bool HasData()
		{
			// True if either postback option is on.
			return VisibleMonthChanged || ValueChanged;
		}
    }
}
