/*
 * Declares the InvalidValueType enum and the delegate signatures for invalid value, invalid date,
 * invalid number, Enter key and value change handlers, each taking a sender and event arguments.
 */
using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Three kinds of invalid value, numbered 0 to 2.
	/// </summary>
	public enum InvalidValueType
	{
		Invalid,
        MinMaxLimit,
		FieldValue
	}

	/// <summary>
	/// Represents the method that handles the <see cref="StringControlExtender.InvalidValue"/> event.
	/// </summary>
	public delegate void InvalidValueHandler(object sender, System.EventArgs e);

	public delegate void InvalidDateHandler(object sender, InvalidDateEventArgs e);

	public delegate void InvalidNumberHandler(object sender, InvalidNumberEventArgs e);

	public delegate void EnterKeyPressHandler(object sender, System.EventArgs e);

	public delegate void ValueChangeHandler(object sender, ValueChangeEventArgs e);
}
