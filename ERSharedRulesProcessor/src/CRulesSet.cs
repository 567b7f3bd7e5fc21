/*
 * Pairs a vector of selected rules with the recipients they apply to. The vector constructor keeps
 * the passed vector itself, and callers fill the exposed Recipients list directly.
 */
using System.Collections.Generic;

namespace ER.Shared.RulesProcessor
{
    public class CRulesSet
    {
        protected List<Common.IEmailPerson> m_listRecipients = null;

        protected CRulesVector m_listRules = null;

        public CRulesSet()
        {
            m_listRecipients = new List<Common.IEmailPerson>();
            m_listRules = new CRulesVector();
        }

        public CRulesSet(CRulesVector vecRules)
        {
            m_listRecipients = new List<Common.IEmailPerson>();
            m_listRules = vecRules;

        }

        public List<Common.IEmailPerson> Recipients
        {
            get { return m_listRecipients; }
        }

        public CRulesVector Rules
        {
            get { return m_listRules; }
        }
    }
}
