/*
 * Declares an abstract web control that implements the calendar interface and gives subclasses a
 * virtual selected date.
 */
namespace Infragistics.WebUI.WebSchedule
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Web.UI.Design;
	using Infragistics.WebUI.Shared;


	public abstract class CalendarBase : WebControl, ICalendar
	{
	    [
	    Browsable(false),
	    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	    ]
	    public virtual DateTime SelectedDate
	    {
		get
		{
		    // Returns the current local date with time zeroed, recomputed on each read.
		    return DateTime.Today;
		}
		// Assignments are discarded unless a subclass overrides this.
		set
		{
		}

	    }

	    protected CalendarBase()
	    {
	    }
	}
}
