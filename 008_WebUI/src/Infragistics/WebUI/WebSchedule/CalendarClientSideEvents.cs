using System;
using System.Web.UI;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.WebUI.Design;
using Resources = Infragistics.WebUI.Design.SR;

namespace Infragistics.WebUI.WebSchedule
{
    /// <summary>
    /// A collection of client-side event handler properties for UltraWebCalendar.
    /// Objects of this class can be shared by multiple elements.
    /// </summary>
    public class CalendarClientSideEvents:IStateManager
    {
        /// <summary>
        /// One-letter keys into the shared StateBag; each must stay distinct, and changing one
        /// orphans values already saved in page state.
        /// </summary>
        internal const string InitializeCalendarID = "A";
		internal const string DateClickedID = "B";
		internal const string MonthChangedID = "C";
		internal const string MonthChangingID = "D";
		internal const string ValueChangedID = "E";
		internal const string ValueChangingID = "F";
		internal const string RenderDayID = "G";

        /// <summary>
        /// Named by string so the design-time editor assembly is only loaded by the designer, not
        /// needed at run time.
        /// </summary>
        private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v5.1, Version=5.1.20051.1045, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

        internal StateBag viewState;
        internal bool isTrackingViewState = false;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CalendarClientSideEvents() {}
        
        /// <summary>
        /// Lets an owner that is already tracking create this object tracking too, so later sets
        /// are saved.
        /// </summary>
        internal CalendarClientSideEvents(bool isTrack)
        {
            if (isTrack)
                ((IStateManager)this).TrackViewState();
        }
        
        /// <summary>
        /// An event called when the UltraWebCalendar has been initialized.
        /// 
        /// It accepts one parameter that is a reference to the calendar on
        /// the page.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_InitializeCalendar")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar")]
        public string InitializeCalendar 
        {
            get
            { 
                // A missing or non-string entry reads as empty, so a getter never returns null
                // even after a null was set.
                object val = ViewState[ InitializeCalendarID ];
                return ( val is string ) ? (string)val : String.Empty;
            }
			set 
			{ 
				ViewState[ InitializeCalendarID ] = value;
			}
        }
        
        /// <summary>
        /// An event called when the user clicks on a date in the UltraWebCalendar.
        /// 
        /// It accepts 3 parameters - a reference to the calendar on the page, a
        /// date object which was clicked on and a reference to the event object
        /// that generated the client event.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_DateClicked")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, oDate, oEvent")]
		public string DateClicked 
		{
			get
			{
				object val = ViewState[ DateClickedID ];
				return ( val is string ) ? (string)val : String.Empty;
			}
			set 
			{ 
				ViewState[ DateClickedID ] = value;
			}
		}

        /// <summary>
        /// An event called when the visible month in the UltraWebCalendar has changed.
        /// 
        /// It accepts 3 parameters - a reference to the calendar on the page, the date being
        /// displayed upon the change and a reference to the event object that generated the client event.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_MonthChanged")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, oDate, oEvent")]
		public string MonthChanged 
		{
			get
			{
				object val = ViewState[ MonthChangedID ];
				return ( val is string ) ? (string)val : String.Empty;
			}
			set 
			{ 
				ViewState[ MonthChangedID ] = value;
			}
		}

        /// <summary>
        /// An event called when the visible month in the UltraWebCalendar is about to be changed.
        /// 
        /// It accepts 3 parameters - a reference to the calendar on the page, the date being 
        /// displayed upon the change and a reference to the event object that generated the client event.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_MonthChanging")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, oDate, oEvent")]
		public string MonthChanging 
		{
			get
			{
				object val = ViewState[ MonthChangingID ];
				return ( val is string ) ? (string)val : String.Empty;
			}
			set 
			{ 
				ViewState[ MonthChangingID ] = value;
			}
		}

        /// <summary>
        /// An event called when the UltraWebCalendar has changed the value(s) of the selected date(s).
        /// 
        /// It accepts 3 parameters - a reference to the calendar on the page, a date object that 
        /// is selected and a reference to the event object that generated the client event.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_ValueChanged")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, oDate, oEvent")]
		public string ValueChanged 
		{
			get
			{
				object val = ViewState[ ValueChangedID ];
				return ( val is string ) ? (string)val : String.Empty;
			}
			set 
			{ 
				ViewState[ ValueChangedID ] = value;
			}
		}

        /// <summary>
        /// An event called when the UltraWebCalendar is about to change the value(s) of the selected date(s).
        /// 
        /// It accepts 3 parameters - a reference to the calendar on the page, a date object that is about to 
        /// become selected and a reference to the event object that generated the client event.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_ValueChanging")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, oDate, oEvent")]
		public string ValueChanging 
		{
			get
			{
				object val = ViewState[ ValueChangingID ];
				return ( val is string ) ? (string)val : String.Empty;
			}
			set 
			{ 
				ViewState[ ValueChangingID ] = value;
			}
		}

        /// <summary>
        /// An event called whenever a portion of the UltraWebCalendar is about to be rendered
        ///
        /// It accepts 3 parameters - a reference to the calendar on the page, a day object 
        /// that is about to be rendered and a reference to the event object that generated the client event.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_CalendarClientSideEvents_RenderDay")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, oDay, oEvent")]
		public string RenderDay 
		{
			get
			{
				object val = ViewState[ RenderDayID ];
				return ( val is string ) ? (string)val : String.Empty;
			}
			set 
			{ 
				ViewState[ RenderDayID ] = value;
			}
		}

		/// <summary>
		/// Returns a summary of the settings of this object
		/// </summary>
		public override string ToString()
		{
			// Empty unless a handler is set; if the resource is missing, the empty string is kept.
			string ret = String.Empty;
			if ( HasData() )
			{
				try
				{
					ret = Resources.GetString("ToString_HasData");
				}
				catch(System.Resources.MissingManifestResourceException) 
				{					// ignore, just use the default string value
				}
			}
			return ret;
		}

		/// <summary>
		/// Resets the properties of this object to their default values.
		/// </summary>
		public void Reset()
		{
			// The ClientSideEvents object can be shared amongst multiple objects.
			//
			// Clear!
			//
			if ( viewState != null ) 
                viewState.Clear();
		}
		internal bool HasData()
		{
			// Checked first so that reading the properties below cannot create an empty StateBag
			// through ViewState.
			if ( !IsDataPossible( this ) )
			{
				return false;
			}
			
			// Any one non-empty handler name counts as data.
			bool retValue = InitializeCalendar.Length > 0	||
							DateClicked.Length > 0			||
							MonthChanged.Length > 0			||
							MonthChanging.Length > 0		||
							ValueChanged.Length > 0			||
							ValueChanging.Length > 0		||
							RenderDay.Length > 0			;

			return retValue;
		}

		/// <summary>
		/// Copies one object to another.
		/// </summary>
		/// <param name="evts">The <see cref="CalendarClientSideEvents" /> to copy from.</param>
		public void Copy( CalendarClientSideEvents evts )
		{
			// A null source or one with no stored state copies nothing and leaves this object
			// untouched.
			if ( !IsDataPossible( evts ) )
			{
				return;
			}

			// Only non-empty values are copied, so handlers set here and empty in the source are
			// kept (a merge, not a replace).
			string val = evts.InitializeCalendar;
			if ( val.Length > 0 )
			{
				InitializeCalendar = val;
			}
			
			val = evts.DateClicked;
			if ( val.Length > 0 )
			{
				DateClicked = val;
			}
			
			val = evts.MonthChanged;
			if ( val.Length > 0 )
			{
				MonthChanged = val;
			}
			
			val = evts.MonthChanging;
			if ( val.Length > 0 )
			{
				MonthChanging = val;
			}
			
			val = evts.ValueChanged;
			if ( val.Length > 0 )
			{
				ValueChanged = val;
			}
			
			val = evts.ValueChanging;
			if ( val.Length > 0 )
			{
				ValueChanging = val;
			}
			
			val = evts.RenderDay;
			if ( val.Length > 0 )
			{
				RenderDay = val;
			}
			
		}

		/// <summary>
		/// Reads the field rather than ViewState so that probing never allocates a bag; an empty
		/// bag counts as no data.
		/// </summary>
		internal static bool IsDataPossible( CalendarClientSideEvents evts )
		{
			// This should not be building viewstate if it is null.
			//
			return evts != null && 
					evts.viewState != null && 
					(evts.viewState).Count > 0;
		}
        #region Implementation IStateManager

        internal StateBag ViewState
        {
            get
            {
                // Created lazily; tracking is started on the new bag if it was switched on before
                // the bag existed, or its changes would not be saved.
                if (viewState == null)
                {
                    // False: keys are case-sensitive.
                    viewState = new StateBag(false);
                    if (isTrackingViewState)
                        ((IStateManager)viewState).TrackViewState();
                }
                return viewState;
            }
        }

        bool IStateManager.IsTrackingViewState
        {
            get { return isTrackingViewState; }
        }

        /// <summary>
        /// Goes through ViewState so loading can create the bag when nothing was set before the
        /// postback.
        /// </summary>
        void IStateManager.LoadViewState(object savedState)
        {
            ((IStateManager)ViewState).LoadViewState(savedState);
        }

        object IStateManager.SaveViewState()
        {
			// Returns null when no bag was ever created, so an unused object adds nothing to page
			// state.
			if ( viewState != null )
                return ((IStateManager)viewState).SaveViewState();

            return null;
        }

        void IStateManager.TrackViewState()
        {
            // Tracking is one-way; a second call does nothing.
            if (isTrackingViewState)
                return;

            isTrackingViewState = true;
			// With no bag yet, the flag alone is enough: the ViewState getter starts tracking when
			// it creates one.
			if ( viewState != null )
                ((IStateManager)viewState).TrackViewState();
        }

        #endregion Implementation IStateManager
    }
}
