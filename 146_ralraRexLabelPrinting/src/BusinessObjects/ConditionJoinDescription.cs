/*
 * Pairs a ConditionJoin with the Russian conjunction that LABEL_PRINT_COND.TEXT places between
 * terms when it renders a condition group. Equality is by wrapped value.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class ConditionJoinDescription
    {
        private ConditionJoin conditionJoin;
        private String description;

        public ConditionJoin ConditionJoin
        {
            get { return conditionJoin; }
        }

        public String Description
        {
            get { return description; }
        }

        public ConditionJoinDescription(ConditionJoin conditionJoin)
        {
            this.conditionJoin = conditionJoin;
            // Only And and Or get a word. Any other value leaves description null, and the
            // formatted condition text then shows an empty gap where the conjunction would go.
            switch (conditionJoin)
            {
                case ConditionJoin.And:
                    description = "и";
                    break;
                case ConditionJoin.Or:
                    description = "или";
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Equal when both wrap the same join; anything else is compared by reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            ConditionJoinDescription description = obj as ConditionJoinDescription;
            if (description != null)
            {
                return description.conditionJoin == conditionJoin;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
