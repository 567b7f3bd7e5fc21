/*
 * An ordered, serializable list of rule descriptions. Equals treats two vectors as equal when they
 * have the same count and every rule here is found in the other by IndexOf, so [R1,R2] equals
 * [R2,R1]. ToString appends each rule name followed by a semicolon, such as "R1;R2;", and gives an
 * empty string for no rules.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ER.Shared.Settings;

namespace ER.Shared.RulesProcessor
{
    [Serializable]
    public class CRulesVector : List<CRuleDesc>
    {
        public CRulesVector() : base()
        {
        }

        public CRulesVector(IEnumerable<CRuleDesc> rules)
        {
            foreach (CRuleDesc rule in rules)
            {
                this.Add(rule);
            }
        }

        public bool Equals(CRulesVector other)
        {
            if (this.Count != other.Count)
            {
                return false;
            }

            foreach (CRuleDesc rule in this)
            {
                if (other.IndexOf(rule) < 0)
                {
                    return false;
                }
            }

            return true;
        }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			foreach (CRuleDesc rule in this)
			{
				sb.Append(rule.Name);
				sb.Append(";");
			}

			return sb.ToString();
		}

    }
}
