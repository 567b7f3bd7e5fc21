/*
 * A list of preprocessor actions. AddIfNotExists scans the list and keeps the first action with a
 * given ID, ignoring later ones with that ID. HasItemsOfType compares exact runtime types, so an
 * action of a type derived from T does not count.
 */
using System.Collections.Generic;

namespace ER.Shared.RulesProcessor.Preprocessor
{
    public class CPreprocessorActionsContainer : List<IPreprocessorAction>
    {
        public void AddIfNotExists(IPreprocessorAction actionNew)
        {
            foreach (IPreprocessorAction actionItem in this)
            {
                if (actionItem.ID == actionNew.ID)
                {
                    return;
                }
            }

            Add(actionNew);
        }

        public bool HasItemsOfType<T>()
        {
            foreach (IPreprocessorAction actionItem in this)
            {
                if (actionItem.GetType() == typeof(T))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
