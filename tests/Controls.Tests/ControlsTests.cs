/*
 * Tests Infragistics web controls outside a running site. Constructing any of the five data-input
 * editors must throw LicenseException. DropButton and ClientSideEvents must keep settings made
 * after TrackViewState through the save, serialize and load cycle in RoundTrip. WebCalendar must
 * render its month with post-back links. It then takes a picked day either from a post-back event
 * argument or from posted XML state, and a ValueChanged handler can cancel the change.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.WebDropDown;
using ClientSideEvents = Infragistics.WebUI.WebDropDown.ClientSideEvents;
using Infragistics.WebUI.WebSchedule;
using Xunit;

public class ControlsTests
{
	[Fact]
	public void DataInputEditorsAreRefusedALicence()
	{
		Assert.Throws<LicenseException>(() => new WebTextEdit());
		Assert.Throws<LicenseException>(() => new WebMaskEdit());
		Assert.Throws<LicenseException>(() => new WebNumericEdit());
		Assert.Throws<LicenseException>(() => new WebCurrencyEdit());
		Assert.Throws<LicenseException>(() => new WebPercentEdit());
	}

	// Saves the state as a page would (through its formatter) and loads it into a new instance.
	private static T RoundTrip<T>(T source) where T : IStateManager, new()
	{
		// The state is serialized and deserialized instead of passing SaveViewState's object
		// straight on, so it must survive the same formatter a page uses.
		ObjectStateFormatter formatter = new ObjectStateFormatter();
		object saved = formatter.Deserialize(formatter.Serialize(source.SaveViewState()));
		T copy = new T();
		copy.LoadViewState(saved);
		return copy;
	}

	[Fact]
	public void DropButtonAndClientSideEventsKeepTheirSettingsThroughViewState()
	{
		DropButton button = new DropButton();
		((IStateManager)button).TrackViewState();
		button.ImageUrl1 = "/images/up.gif";
		button.Style.BackColor = Color.Red;
		button.HoverStyle.BorderDetails.ColorTop = Color.Blue;
		DropButton buttonCopy = RoundTrip<DropButton>(button);
		Assert.Equal("/images/up.gif", buttonCopy.ImageUrl1);
		// ImageUrl2 was never set, so the copy reads its default.
		Assert.Equal("/ig_common/images/igsch_xpbluedn.gif", buttonCopy.ImageUrl2);
		Assert.Equal(Color.Red, buttonCopy.Style.BackColor);
		Assert.Equal(Color.Blue, buttonCopy.HoverStyle.BorderDetails.ColorTop);

		DropButton styled = new DropButton();
		styled.Style.BackColor = Color.Red;	// the style exists before tracking, no other setting made
		((IStateManager)styled).TrackViewState();
		styled.Style.BackColor = Color.Green;
		Assert.Equal(Color.Green, RoundTrip<DropButton>(styled).Style.BackColor);

		ClientSideEvents events = new ClientSideEvents();
		events.TrackViewState();
		events.InitializeCombo = "onInit";
		events.AfterCloseUp = "onClosed";
		ClientSideEvents eventsCopy = RoundTrip<ClientSideEvents>(events);
		Assert.Equal("onInit", eventsCopy.InitializeCombo);
		Assert.Equal("onClosed", eventsCopy.AfterCloseUp);
	}

	private static WebCalendar Calendar(Page page)
	{
		WebCalendar calendar = new WebCalendar();
		calendar.ID = "cal";
		// This date, 14 December 2026, is the selected value that the post-data test compares
		// against.
		calendar.SelectedDate = new DateTime(2026, 12, 14);
		page.Controls.Add(calendar);
		return calendar;
	}

	[Fact]
	public void CalendarRendersTheMonthAndAPickedDayRaisesValueChanged()
	{
		Page page = new Page();
		WebCalendar calendar = Calendar(page);
		calendar.AutoPostBack.ValueChanged = true;
		StringWriter html = new StringWriter();
		calendar.RenderControl(new HtmlTextWriter(html));
		string text = System.Net.WebUtility.HtmlDecode(html.ToString());
		// The heading text uses the current culture, so the check matches a heading rendered in
		// that same culture.
		string month = new DateTime(2026, 12, 1).ToString("MMMM yyyy");
		Assert.Contains(month, text);
		// The last day of December posts back with the control ID and an ISO date, and no link for
		// 11 January 2027 appears.
		Assert.Contains("__doPostBack('cal','2026-12-31')", text);
		Assert.DoesNotContain("'2027-01-11'", text);

		DateTime picked = DateTime.MinValue;
		calendar.ValueChanged += (s, e) => picked = e.Value;
		((IPostBackEventHandler)calendar).RaisePostBackEvent("2026-12-20");
		Assert.Equal(new DateTime(2026, 12, 20), picked);
		Assert.Equal(new DateTime(2026, 12, 20), calendar.SelectedDate);
	}

	[Fact]
	public void CalendarTakesADayFromItsPostedStateAndAHandlerMayCancelIt()
	{
		WebCalendar calendar = Calendar(new Page());
		NameValueCollection post = new NameValueCollection();
		// The posted field is URL-encoded XML that carries the picked date and the visible month.
		post["cal"] = HttpUtility.UrlEncode("<Calendar SelectedDate=\"2026-12-24\" VisibleMonth=\"2026-12-01\"/>");
		IPostBackDataHandler handler = calendar;
		// This returns true because 24 December differs from the selected 14 December.
		Assert.True(handler.LoadPostData("cal", post));
		DateTime picked = DateTime.MinValue;
		calendar.ValueChanged += (s, e) => { picked = e.Value; e.Cancel = true; };
		handler.RaisePostDataChangedEvent();
		Assert.Equal(new DateTime(2026, 12, 24), picked);
		// The handler saw the new date but cancelled it, so SelectedDate stays at 14 December.
		Assert.Equal(new DateTime(2026, 12, 14), calendar.SelectedDate);

		post["cal"] = HttpUtility.UrlEncode("<Calendar SelectedDate=\"2026-12-14\" VisibleMonth=\"2026-12-01\"/>");
		// Posting the date that is already selected reports no change.
		Assert.False(handler.LoadPostData("cal", post));
	}
}
