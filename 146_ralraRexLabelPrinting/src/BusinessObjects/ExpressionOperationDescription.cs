/*
 * Pairs an ExpressionOperation with two strings: a Russian caption for users and a short code
 * token. The constructor fills both from one switch. ToString returns the caption, and Equals
 * compares wrappers by the operation they hold.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class ExpressionOperationDescription
    {
        private ExpressionOperation expressionOperation;

        private String description;

        /// <summary>
        /// Code differs from Description only for the word operations. For the five comparisons,
        /// both fields hold the same symbol.
        /// </summary>
        private String code;

        public ExpressionOperation ExpressionOperation
        {
            get { return expressionOperation; }
        }
            
        public String Description
        {
            get { return description; }
        }

        public String Code
        {
            get { return code; }
        }

        public ExpressionOperationDescription(ExpressionOperation expressionOperation)
        {
            this.expressionOperation = expressionOperation;
            // Comparison operations share one symbol; for example, Gt sets both code and
            // description to ">". An operation missing from this switch leaves both strings null.
            switch (expressionOperation)
            {
                case ExpressionOperation.Eq:
                    code = description = "=";
                    break;
                case ExpressionOperation.Lt:
                    code = description = "<";
                    break;
                case ExpressionOperation.LtOrEq:
                    code = description = "<=";
                    break;
                case ExpressionOperation.Gt:
                    code = description = ">";
                    break;
                case ExpressionOperation.GtOrEq:
                    code = description = ">=";
                    break;
                // In and Between use plain word codes, while their captions are Russian phrases.
                case ExpressionOperation.In:
                    description = "одно из";
                    code = "in";
                    break;
                case ExpressionOperation.Between:
                    description = "между";
                    code = "between";
                    break;
                // For the three text matches, the percent sign sits on the side that is left open.
                // StartsWith gives "like%" (any tail), EndWith gives "%like" (any head), and
                // Contains opens both sides.
                case ExpressionOperation.StartsWith:
                    description = "начинается с";
                    code = "like%";
                    break;
                case ExpressionOperation.Contains:
                    description = "содержит";
                    code = "%like%";
                    break;
                case ExpressionOperation.EndWith:
                    description = "заканчивается на";
                    code = "%like";
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Equality is by wrapped operation. A non-wrapper or null falls to reference equality and
        /// is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            ExpressionOperationDescription description = obj as ExpressionOperationDescription;
            if (description != null)
            {
                return description.expressionOperation == expressionOperation;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
