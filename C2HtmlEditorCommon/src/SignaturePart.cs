/*
 * Lists the signature sides Top, Bottom, Left and Right, plus None.
 */
namespace C2HtmlEditor.Common
{
    public enum SignaturePart { None, Top, Bottom, Left, Right }
}
