/*
 * A named, enumerable set of placeholder descriptions with nested subcontainers and lookup by
 * name.
 */
using System.Collections.Generic;
using Common;

namespace C2HtmlEditor.Common
{
    public interface IPlaceholdersPrototypes : IEnumerable<IPlaceholderDesc>
    {
        string Name { get; }
        IEnumerable<IPlaceholdersPrototypes> SubContainers { get; }
        IPlaceholderDesc FindPlaceholderByName(string strName);
    }

}
