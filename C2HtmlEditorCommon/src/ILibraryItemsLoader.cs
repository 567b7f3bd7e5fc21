/*
 * Loads and stores CLibraryItems and exposes a configuration file path.
 */
using C2HtmlEditor.Settings;

namespace C2HtmlEditor.Common
{
    public interface ILibraryItemsLoader
    {
        CLibraryItems Load();
        void Store(CLibraryItems items);

        string ConfFilePath { get; }

    }
}
