/*
 * Three data modes for dates: Date, EditModeText and Text, numbered 0 to 2.
 */
namespace Infragistics.WebUI.WebDataInput
{
  public enum DateDataMode
  {
    Date,
    EditModeText,
    Text
  }
}
