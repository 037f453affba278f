/*
 * Describes a ReferenceParam: a caption for users and the property it may be compared against.
 * IsValid uses that pairing to accept a stored integer only when it names a member whose target
 * matches the given property. LABEL_PRINT_COND_EXPR calls IsValid before casting such an integer
 * to ReferenceParam.
 */
using System;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class ReferenceParamDescription
    {
        private ReferenceParam referenceParam;

        private String description;

        /// <summary>
        /// The property this reference may stand in for; NewPrice targets OldPrice.
        /// </summary>
        private ExpressionProperty applyTo;

        public ReferenceParam ReferenceParam
        {
            get { return referenceParam; }
        }

        public String Description
        {
            get { return description; }
        }

        public ExpressionProperty ApplyTo
        {
            get { return applyTo; }
        }

        public ReferenceParamDescription(ReferenceParam referenceParam)
        {
            this.referenceParam = referenceParam;
            // A member missing from this switch keeps a null caption, and applyTo stays at
            // ExpressionProperty's default value.
            switch (referenceParam)
            {
                case ReferenceParam.NewPrice:
                    description = "Цена партии";
                    applyTo = ExpressionProperty.OldPrice;
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Equal when both wrap the same reference; otherwise reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            ReferenceParamDescription description = obj as ReferenceParamDescription;
            if (description != null)
            {
                return description.referenceParam == referenceParam;
            }
            else
            {
                return base.Equals(obj);
            }
        }

        /// <summary>
        /// Both checks must pass: the integer must name a member, and that member's target must
        /// equal prop. IsValid((int)ReferenceParam.NewPrice, ExpressionProperty.OldPrice) is true,
        /// while the same value with GoodsGroup is false, as is any integer with no member. A
        /// description is built for each member to read its target.
        /// </summary>
        public static bool IsValid(int value, ExpressionProperty prop)
        {
            Array items = Enum.GetValues(typeof(ReferenceParam));
            foreach (ReferenceParam type in items)
            {
                if ((int)type == value && new ReferenceParamDescription(type).applyTo == prop)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
