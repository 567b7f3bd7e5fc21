/*
 * Handler signature for menu item clicks, passing the sender and the chosen ICmd.
 */
using C2Common;

namespace C2HtmlEditor.Common
{
    public delegate void MenuItemClick(object sender, ICmd cmd);
}
