/*
 * Describes a condition property for display: its Russian caption and the operations a user may
 * pick for it. Each constructor call builds one caption and one operations array from the
 * property, and Equals matches wrappers by property.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class ExpressionPropertyDescription
    {
        private ExpressionProperty expressionProperty;

        private String description;

        /// <summary>
        /// Allowed operations for this property. The getter hands out this same array on every
        /// read, so any change a caller makes stays on this wrapper.
        /// </summary>
        private ExpressionOperation[] operations;

        public ExpressionProperty ExpressionProperty
        {
            get { return expressionProperty; }
        }

        public String Description
        {
            get { return description; }
        }

        public ExpressionOperation[] Operations
        {
            get { return operations; }
        }

        public ExpressionPropertyDescription(ExpressionProperty expressionProperty)
        {
            this.expressionProperty = expressionProperty;
            // These lists match what LABEL_PRINT_COND_EXPR.Evaluate handles. OldPrice supports the
            // five comparisons and LastOperationResult supports only Eq; any other operation there
            // throws NotImplementedException. GoodsGroup offers only In, and its evaluation never
            // reads the operation. A property missing from this switch gets a null caption and
            // null operations.
            switch (expressionProperty)
            {
                case ExpressionProperty.GoodsGroup:
                    description = "Группа товара";
                    operations = new ExpressionOperation[]{ ExpressionOperation.In };
                    break;
                case ExpressionProperty.OldPrice:
                    description = "Цена до переоценки";
                    this.operations = new ExpressionOperation[]
                    {
                        ExpressionOperation.Eq,
                        ExpressionOperation.Lt,
                        ExpressionOperation.LtOrEq,
                        ExpressionOperation.Gt,
                        ExpressionOperation.GtOrEq
                    };
                    break;
                case ExpressionProperty.LastOperationResult:
                    description = "Результат предыдущего действия";
                    this.operations = new ExpressionOperation[]{ ExpressionOperation.Eq };
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        /// <summary>
        /// Equal when both wrap the same property; anything else goes to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            ExpressionPropertyDescription description = obj as ExpressionPropertyDescription;
            if (description != null)
            {
                return description.expressionProperty == expressionProperty;
            }
            else
            {
                return base.Equals(obj);
            }
        }
    }
}
