using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Specifies the method to use to create the rounded corners.
	/// </summary>
	/// <remarks>
	/// <p class="body">In order for the <see cref="ButtonsBase.UseBrowserDefaults"/> property to work, you must set the <see cref="ButtonsBase.CornerImageSource"/> and the <see cref="ButtonsBase.BrowserTarget"/> properties.  Custom methods can be created and their script executed by setting the the <see cref="ButtonsBase.RoundedCornersClientSideScript"/> property to a function that you would define on the client side of the browser. Default scripts are also included. For more information about the default scripts, refer to your <b>Infragistics WebUI Control Downloads | Script Library</b></p>
	/// </remarks>
	public enum ButtonRoundedCornersType {
		/// <summary>
		/// Use <see cref="Auto"/> in  cases where the  <see cref="ButtonsBase.UseBrowserDefaults"/> property is not used
		/// </summary>
		Auto = 0,
		/// <summary>
		/// Rounded corners are not to be used
		/// </summary>
		Disabled = 1,
		/// <summary>
		/// File images draw the corners.
		/// </summary>
		FileImages = 2,
		/// <summary>
		/// Table cell borders draw the corners.
		/// </summary>
		BordersByTableCells = 3
	}

	/// <summary>
	/// Specifies the event on which the configured post back will occur
	/// </summary>
  public enum ButtonPostBackAction 
  {
		/// <summary>
		/// The values are not in declaration order: AccessKey is 3 and Custom is 4, so stored
		/// numbers must not be read by position.
		/// </summary>
		MouseClick,

		/// <summary>
		/// Clicking <b>space</b>
		/// </summary>
		SpaceKey,

		/// <summary>
		/// Clicking <b>enter</b>
		/// </summary>
		EnterKey,

		/// <summary>
		/// Use <see cref="Custom"/> to specify your own code to post back to the client
		/// </summary>
		Custom = 4,

		/// <summary>
		/// Use Access Key
		/// </summary>
		AccessKey = 3
  }

	/// <summary>
	/// Specifies the button display. Values can be <see cref="OnLeft"/> or <see cref="OnRight"/>.
	/// </summary>
  public enum ButtonDisplay 
  {
		/// <summary>
		/// Don't use this value. No <see cref="OnLeft"/> or <see cref="OnRight"/> button will be displayed.
		/// </summary>
		None,

		/// <summary>
		/// A button will be displayed on the right side
		/// </summary>
		OnRight,

		/// <summary>
		/// A button will be displayed on the left side
		/// </summary>
		OnLeft
  }

  public delegate void ClickHandler(object sender, ButtonEventArgs e);

	public delegate void CommandHandler(object sender, System.Web.UI.WebControls.CommandEventArgs e);


	public delegate void CustomButtonPressHandler(object sender, System.EventArgs e);

}
