/*
 * A selected object with a settable ID and a settable parent, so descriptions can form nested
 * chains.
 */
namespace C2HtmlEditor.Common
{
    public interface ISelectedObjectDesc
    {
        int ID { set; get; }
        ISelectedObjectDesc Parent { get; set; }
    }
}
