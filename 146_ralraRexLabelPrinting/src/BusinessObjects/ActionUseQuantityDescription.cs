/*
 * Wraps an ActionUseQuantity value together with its Russian display text so the value can be
 * shown as a list item. ToString returns that text, and Equals compares wrappers by the value they
 * hold rather than by reference.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class ActionUseQuantityDescription
    {
        private ActionUseQuantity actionUseQuantity;
        private String description;

        public ActionUseQuantity ActionUseQuantity
        {
            get { return actionUseQuantity; }
        }

        public String Description
        {
            get { return description; }
        }

        /// <summary>
        /// Only Label, Price and Stel get text. Any other value makes the constructor throw
        /// ArgumentException, including a number cast to the enum that has no member. The other
        /// description classes here leave the text null in that case instead.
        /// </summary>
        public ActionUseQuantityDescription(ActionUseQuantity actionUseQuantity)
        {
            this.actionUseQuantity = actionUseQuantity;
            switch (actionUseQuantity)
            {
                case ActionUseQuantity.Label:
                    description = "Количество для этикеток";
                    break;
                case ActionUseQuantity.Price:
                    description = "Количество для ценников";
                    break;
                case ActionUseQuantity.Stel:
                    description = "Количество для стелажек";
                    break;
                default:
                    throw new ArgumentException("actionUseQuantity");
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Two wrappers of the same value are equal even when they are separate objects. Any other
        /// argument, null included, falls back to reference equality and so compares false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ActionUseQuantityDescription description = obj as ActionUseQuantityDescription;
            if (description != null)
            {
                return description.actionUseQuantity == actionUseQuantity;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
