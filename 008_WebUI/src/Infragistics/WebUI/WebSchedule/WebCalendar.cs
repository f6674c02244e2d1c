/*
 * Implements a month calendar that keeps its selected date and visible month in view state and
 * takes changes by two paths. A link's postback argument goes through RaisePostBackEvent straight
 * to SelectDate or ShowMonth. The hidden state field goes through LoadPostData: the parsed XML is
 * handed to ClientStateXmlParser, and SelectDateFromClient and ShowMonthFromClient, named by the
 * properties' LinkedEvent attributes, record values that RaisePostDataChangedEvent applies later,
 * month first. SelectDate and ShowMonth raise the events and store the handler's value unless it
 * cancels.
 */
namespace Infragistics.WebUI.WebSchedule
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Xml;
	using Infragistics.WebUI.WebSchedule.Util;

	public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

	public delegate void VisibleMonthChangedEventHandler(object sender, VisibleMonthChangedEventArgs e);

	/// <summary>
	/// A month calendar. It renders the visible month as a table; a day's link picks that date,
	/// the arrows show the previous or next month. With AutoPostBack.ValueChanged a picked day posts
	/// back at once (RaisePostBackEvent with "yyyy-MM-dd"); otherwise the pick is written into the
	/// calendar's client state, a hidden field named after UniqueID holding, URL-encoded (so that
	/// request validation lets it pass), <c>&lt;Calendar SelectedDate="yyyy-MM-dd"
	/// VisibleMonth="yyyy-MM-dd"/&gt;</c>, which the next post-back hands to LoadPostData. Either way ValueChanged is raised with the picked date,
	/// VisibleMonthChanged with the first day of a newly shown month; a handler may cancel or
	/// replace the value.
	/// </summary>
	[DefaultEvent("ValueChanged"), ToolboxData("<{0}:WebCalendar runat=server></{0}:WebCalendar>")]
	public class WebCalendar : CalendarBase, IPostBackEventHandler, IPostBackDataHandler
	{
		/// <summary>
		/// Invariant format for dates in postback arguments, client state and day links, so they
		/// parse the same under any culture.
		/// </summary>
		private const string DateFormat = "yyyy-MM-dd";
		private CalendarAutoPostBack autoPostBack;
		private CalendarClientSideEvents clientSideEvents;
		/// <summary>
		/// Values recorded from the client state during LoadPostData; MinValue means that part was
		/// not posted.
		/// </summary>
		private DateTime postedDate, postedMonth;

		public event ValueChangedEventHandler ValueChanged;
		public event VisibleMonthChangedEventHandler VisibleMonthChanged;

		public WebCalendar() { }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

		/// <summary>The view state that the calendar's parts (AutoPostBack) keep their settings in.</summary>
		public StateBag GetBag() { return ViewState; }

		[LinkedEvent("SelectDateFromClient")]
		public override DateTime SelectedDate
		{
			// An unset date reads as today, so a fresh calendar shows the current month. The
			// setter drops the time so that it compares equal to the midnight values of day cells.
			get { object o = ViewState["SelectedDate"]; return o != null ? (DateTime)o : DateTime.Today; }
			set { ViewState["SelectedDate"] = value.Date; }
		}

		/// <summary>The first day of the month shown; by default the selected date's month.</summary>
		[LinkedEvent("ShowMonthFromClient")]
		public DateTime VisibleMonth
		{
			get
			{
				object o = ViewState["VisibleMonth"];
				// Without a stored month, the selected date's month is shown; the result is always
				// day 1, for example the 17th gives the 1st.
				DateTime d = o != null ? (DateTime)o : SelectedDate;
				return new DateTime(d.Year, d.Month, 1);
			}
			set { ViewState["VisibleMonth"] = new DateTime(value.Year, value.Month, 1); }
		}

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public CalendarAutoPostBack AutoPostBack
		{
			get { return autoPostBack ?? (autoPostBack = new CalendarAutoPostBack(this)); }
		}

		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public CalendarClientSideEvents ClientSideEvents
		{
			get { return clientSideEvents ?? (clientSideEvents = new CalendarClientSideEvents(IsTrackingViewState)); }
		}

		protected virtual void OnValueChanged(ValueChangedEventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		protected virtual void OnVisibleMonthChanged(VisibleMonthChangedEventArgs e)
		{
			if (VisibleMonthChanged != null)
				VisibleMonthChanged(this, e);
		}

		/// <summary>
		/// Raises no event when the date part is unchanged. Unless the handler cancels, its Value,
		/// possibly replaced, becomes the selected date, and the visible month moves to that date's
		/// month.
		/// </summary>
		private void SelectDate(DateTime date)
		{
			DateTime old = SelectedDate;
			if (date.Date == old)
				return;
			ValueChangedEventArgs e = new ValueChangedEventArgs(this, date.Date, old);
			OnValueChanged(e);
			if (e.Cancel)
				return;
			SelectedDate = e.Value;
			VisibleMonth = e.Value;
		}

		private void ShowMonth(DateTime month)
		{
			DateTime old = VisibleMonth;
			// Normalized to day 1 before comparing, so any day of the shown month counts as no
			// change.
			month = new DateTime(month.Year, month.Month, 1);
			if (month == old)
				return;
			VisibleMonthChangedEventArgs e = new VisibleMonthChangedEventArgs(this, month, old);
			OnVisibleMonthChanged(e);
			if (!e.Cancel)
				VisibleMonth = e.Value;
		}

		/// <summary>Takes a date from the client state; raised later by RaisePostDataChangedEvent.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool SelectDateFromClient(DateTime date)
		{
			postedDate = date;
			return true;
		}

		/// <summary>Takes a month from the client state; raised later by RaisePostDataChangedEvent.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShowMonthFromClient(DateTime month)
		{
			postedMonth = month;
			return true;
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			// A missing or empty field means that no client state was posted.
			string state = HttpUtility.UrlDecode(postCollection[UniqueID] ?? string.Empty);
			if (string.IsNullOrEmpty(state))
				return false;
			XmlDocument doc = new XmlDocument();
			// Resolving is turned off, so the posted document loads no external resources.
			doc.XmlResolver = null;
			// Unparsable state is ignored instead of thrown.
			try { doc.LoadXml(state); }
			catch (XmlException) { return false; }
			// Reset before parsing so that values from an earlier call do not count as posted.
			postedDate = postedMonth = DateTime.MinValue;
			ClientStateXmlParser.ProcessXmlData(this, doc.DocumentElement, this, true);
			// Reports a change only for a posted part that differs from the current state,
			// compared by date and by month start. For example, a posted 20th of the visible month
			// counts as unchanged.
			return postedDate != DateTime.MinValue && postedDate.Date != SelectedDate
				|| postedMonth != DateTime.MinValue && new DateTime(postedMonth.Year, postedMonth.Month, 1) != VisibleMonth;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
			// The month is applied first. SelectDate then moves VisibleMonth to the picked date's
			// month, so a changed, uncancelled date decides the shown month when both parts are
			// posted.
			if (postedMonth != DateTime.MinValue)
				ShowMonth(postedMonth);
			if (postedDate != DateTime.MinValue)
				SelectDate(postedDate);
		}

		/// <summary>"yyyy-MM-dd" picks that date; "M" + "yyyy-MM-dd" shows that month.</summary>
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			if (string.IsNullOrEmpty(eventArgument))
				return;
			// A leading M marks a month argument, as written by the arrow links. ParseExact throws
			// on an argument that is not in DateFormat.
			bool month = eventArgument[0] == 'M';
			DateTime date = DateTime.ParseExact(month ? eventArgument.Substring(1) : eventArgument, DateFormat, CultureInfo.InvariantCulture);
			if (month)
				ShowMonth(date);
			else
				SelectDate(date);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Makes the page call LoadPostData on every postback.
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			// Only an already created ClientSideEvents is tracked here.
			if (clientSideEvents != null)
				((IStateManager)clientSideEvents).TrackViewState();
		}

		protected override object SaveViewState()
		{
			// A Pair is saved only when there is something to save. LoadViewState reads the same
			// layout: base state first, client-side events second.
			object events = clientSideEvents != null ? ((IStateManager)clientSideEvents).SaveViewState() : null;
			object own = base.SaveViewState();
			return own == null && events == null ? null : new Pair(own, events);
		}

		protected override void LoadViewState(object savedState)
		{
			Pair p = savedState as Pair;
			if (p == null)
				return;
			base.LoadViewState(p.First);
			// Uses the property, not the field, so the events object exists before its state is
			// loaded.
			if (p.Second != null)
				((IStateManager)ClientSideEvents).LoadViewState(p.Second);
		}

		private string Link(string argument)
		{
			if (Page == null)
				return "#";
			return Page.ClientScript.GetPostBackClientHyperlink(this, argument);
		}

		private string State(DateTime date, DateTime month)
		{
			// The XML held by the state field; the day links' onclick writes the same shape with
			// the clicked day.
			return "<Calendar SelectedDate=\"" + date.ToString(DateFormat, CultureInfo.InvariantCulture)
				+ "\" VisibleMonth=\"" + month.ToString(DateFormat, CultureInfo.InvariantCulture) + "\"/>";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			// The id differs from the name, and the day links' onclick finds the field by ClientID
			// + "_state".
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_state");
			writer.AddAttribute(HtmlTextWriterAttribute.Value, HttpUtility.UrlEncode(State(SelectedDate, VisibleMonth)));
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			// Writes the table tag given by TagKey around RenderContents.
			base.Render(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			DateTimeFormatInfo dtf = CultureInfo.CurrentCulture.DateTimeFormat;
			DateTime month = VisibleMonth, selected = SelectedDate;

			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			// Arrow cells post "M" plus the first day of the previous or next month; they post
			// back whatever AutoPostBack says.
			NavCell(writer, "M" + month.AddMonths(-1).ToString(DateFormat, CultureInfo.InvariantCulture), "&lt;");
			writer.AddAttribute(HtmlTextWriterAttribute.Colspan, "5");
			writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.WriteEncodedText(month.ToString("MMMM yyyy", dtf));
			writer.RenderEndTag();
			NavCell(writer, "M" + month.AddMonths(1).ToString(DateFormat, CultureInfo.InvariantCulture), "&gt;");
			writer.RenderEndTag();

			int first = (int)dtf.FirstDayOfWeek;
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			for (int i = 0; i < 7; i++)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Th);
				// Day names start at the culture's first day of week; for example, with Monday
				// first (1), i = 6 gives index 0, Sunday.
				writer.WriteEncodedText(dtf.AbbreviatedDayNames[(first + i) % 7]);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();

			// Steps back to the first weekday cell on or before the 1st. For example, if the 1st
			// is a Wednesday (3) and Sunday is first (0), it goes back 3 days. Six weeks, 42
			// cells, cover at most 6 leading days plus 31.
			DateTime day = month.AddDays(-(((int)month.DayOfWeek - first + 7) % 7));
			for (int week = 0; week < 6; week++)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				for (int i = 0; i < 7; i++, day = day.AddDays(1))
				{
					// Both values have no time part, so only the selected date is bolded.
					if (day == selected)
						writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
					// Days from the neighbouring months are grayed.
					if (day.Month != month.Month)
						writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "gray");
					writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					string arg = day.ToString(DateFormat, CultureInfo.InvariantCulture);
					// With AutoPostBack.ValueChanged, a day posts back at once. Otherwise its
					// onclick only writes that day and the shown month into the hidden state,
					// bolds the link and cancels navigation, so the pick arrives with the next
					// postback.
					if (AutoPostBack.ValueChanged)
						writer.AddAttribute(HtmlTextWriterAttribute.Href, Link(arg));
					else
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "document.getElementById('" + ClientID + "_state').value='"
							+ HttpUtility.UrlEncode(State(day, month)) + "';this.style.fontWeight='bold';return false;");
					}
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(day.Day.ToString(CultureInfo.InvariantCulture));
					writer.RenderEndTag();
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}
		}

		private void NavCell(HtmlTextWriter writer, string argument, string text)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.AddAttribute(HtmlTextWriterAttribute.Href, Link(argument));
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.Write(text);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}
	}
}
