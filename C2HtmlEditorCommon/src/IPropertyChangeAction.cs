/*
 * Applies a property change to a given element, typed only as object.
 */
namespace C2HtmlEditor.Common
{
    public interface IPropertyChangeAction
    {
        void Proceed(object element);
    }
}
