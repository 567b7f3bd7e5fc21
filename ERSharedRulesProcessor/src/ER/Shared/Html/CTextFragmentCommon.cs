/*
 * A fragment is anything that yields a piece of HTML text; this common kind returns the string it
 * was built with.
 */
namespace ER.Shared.Html
{
  /// <summary>
  /// A piece of HTML text.
  /// </summary>
  public interface ITextFragment
  {
    string Value { get; }
  }

  public class CTextFragmentCommon : ITextFragment
  {
    private string m_strValue;

    public CTextFragmentCommon( string strValue)
    {
      m_strValue = strValue;
    }

    public string Value
    {
      get
      {
        return m_strValue;
      }
    }
  }
}
