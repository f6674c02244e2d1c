namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Specifies how the text is selected when editor receives focus.
	/// </summary>
	public enum SelectionOnFocus
	{
		/// <summary>
		/// Selects all of the editor's text when focus is received by the control.
		/// </summary>
		SelectAll,
		/// <summary>
		/// Moves the caret to the beginning of the text.
		/// </summary>
		CaretToBeginning,
		/// <summary>
		/// Moves the caret to the end of the text.
		/// </summary>
		CaretToEnd
	}

}
