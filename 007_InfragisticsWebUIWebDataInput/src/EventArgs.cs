using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Event data of ValueChange: the posted value and the value before the post-back. A handler
	/// sets Cancel to restore the old value.
	/// </summary>
	public class ValueChangeEventArgs : EventArgs
	{
		public ValueChangeEventArgs(object newValue, object oldValue)
		{
			NewValue = newValue;
			OldValue = oldValue;
		}

		public object NewValue { get; private set; }
		public object OldValue { get; private set; }
		public bool Cancel { get; set; }
	}

	/// <summary>Event data of a button click (ClickHandler).</summary>
	public class ButtonEventArgs : EventArgs { }

	/// <summary>Event data of an invalid date (InvalidDateHandler).</summary>
	public class InvalidDateEventArgs : EventArgs { }

	/// <summary>Event data of an invalid number (InvalidNumberHandler).</summary>
	public class InvalidNumberEventArgs : EventArgs { }
}
