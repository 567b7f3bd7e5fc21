/*
 * Lists the three formats a disclaimer can be produced in.
 */
namespace C2HtmlEditor.Common
{
  public enum DisclaimerFormat
  {
    Html,
    Rtf,
    Text
  }
}
