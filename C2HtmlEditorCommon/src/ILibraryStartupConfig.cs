/*
 * Editor startup config plus a library items loader and a preview flag.
 */
namespace C2HtmlEditor.Common
{
    public interface ILibraryStartupConfig : IEditorStartupConfig
    {
        ILibraryItemsLoader LibraryItemsLoader { get; }
        bool UseEmptyMailFakeForPreview { get; }
    }
}
