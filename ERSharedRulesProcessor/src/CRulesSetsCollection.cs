/*
 * A list of rule sets with a linear lookup that returns the first set whose rules equal the given
 * vector, ignoring order, or null.
 */
using System;
using System.Collections.Generic;

namespace ER.Shared.RulesProcessor
{
    public class CRulesSetsCollection : List<CRulesSet>
    {
        public CRulesSetsCollection()
            : base()
        {
        }

        public CRulesSet FindRulesSet(CRulesVector vecRules)
        {
            foreach(CRulesSet set in this)
            {
                if (set.Rules.Equals(vecRules))
                {
                    return set;
                }
            }

            return null;
        }
    }
}
