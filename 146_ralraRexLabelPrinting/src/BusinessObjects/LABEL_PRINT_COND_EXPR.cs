/*
 * One comparison in a condition: a property, an operation, optional negation, and parameter values
 * that are either literals or a reference to another field of the item. Evaluate picks the item
 * value by property, compares it with the parameters, and then applies NEGATE. TEXT renders the
 * comparison for users, ToXml writes it with its PARAM children, and Clone copies it together with
 * its parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.LabelPrinting.Server;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class LABEL_PRINT_COND_EXPR : ICloneable
    {
        /// <summary>
        /// Id of the owning condition; LABEL_PRINT_COND.ToXml sets it before writing.
        /// </summary>
        private Guid id_label_print_cond;

        private Guid id_label_print_cond_expr = Guid.NewGuid();

        private ExpressionProperty property;

        private ExpressionOperation operation;

        private Boolean negate;

        /// <summary>
        /// When true, the first parameter names a ReferenceParam instead of holding a literal
        /// value. In Evaluate only the OldPrice branch reads this flag, while TEXT reads it for
        /// every property.
        /// </summary>
        private Boolean is_ref;

        /// <summary>
        /// Supplies the goods-group check used when the property is GoodsGroup.
        /// </summary>
        private LABEL_PRINT_ITEM_BL bl = new LABEL_PRINT_ITEM_BL();

        private List<LABEL_PRINT_COND_EXPR_PARAM> values = new List<LABEL_PRINT_COND_EXPR_PARAM>();

        public LABEL_PRINT_COND_EXPR() { bl = new LABEL_PRINT_ITEM_BL(); }

        public Guid ID_LABEL_PRINT_COND
        {
            get { return id_label_print_cond; }
            set { id_label_print_cond = value; }
        }

        public Guid ID_LABEL_PRINT_COND_EXPR
        {
            get { return id_label_print_cond_expr; }
            set { id_label_print_cond_expr = value; }
        }

        public String PROPERTY
        {
            get
            {
                return property.ToString();
            }
            set
            {
                // Case-insensitive parse; unparseable text falls back to LastOperationResult.
                try
                {
                    property = (ExpressionProperty)Enum.Parse(typeof(ExpressionProperty), value, true);
                }
                catch
                {
                    property = ExpressionProperty.LastOperationResult;
                }
            }
        }

        public ExpressionProperty _Property
        {
            get { return property; }
            set { property = value; }
        }

        public String OP
        {
            get
            {
                return operation.ToString();
            }
            set
            {
                // Case-insensitive parse; unparseable text falls back to Eq.
                try
                {
                    operation = (ExpressionOperation)Enum.Parse(typeof(ExpressionOperation), value, true);
                }
                catch
                {
                    operation = ExpressionOperation.Eq;
                }
            }
        }

        public ExpressionOperation _Operation
        {
            get { return operation; }
            set { operation = value; }
        }

        public Boolean NEGATE
        {
            get { return negate; }
            set { negate = value; }
        }

        public List<LABEL_PRINT_COND_EXPR_PARAM> Values
        {
            get { return values; }
        }

        public String TEXT
        {
            get
            {
                StringBuilder result = new StringBuilder();
                String[] args = new String[] { String.Empty };
                Boolean succ;
                // Literal parameters are read as strings. A reference is read as integers, and
                // only its first entry is used: it must be a ReferenceParam that applies to this
                // property, and it is then shown by its caption.
                if (!IS_REF)
                {
                    succ = LABEL_PRINT_COND_EXPR_PARAM.GetValues(_Property, values, out args);
                }
                else
                {
                    Int32[] values;
                    succ = LABEL_PRINT_COND_EXPR_PARAM.GetReferenceValues(_Property, this.values, out values);
                    if (succ)
                    {
                        succ = ReferenceParamDescription.IsValid(values[0], _Property);
                        if (succ)
                        {
                            args = new String[] { new ReferenceParamDescription((ReferenceParam)values[0]).Description };
                        }
                    }
                }
                // The text is the negation prefix followed by the property caption, operation
                // caption and formatted values in parentheses. With NEGATE set, "не " comes before
                // the parenthesis. If the values can't be read, the values part is left empty but
                // the rest is still shown. The value layout comes from GetFormat for the operation
                // and the parameter count.
                result.AppendFormat("{2}({0} {1} {3})",
                    new ExpressionPropertyDescription(property).Description,
                    new ExpressionOperationDescription(operation).Description,
                    NEGATE ? "не " : String.Empty,
                    succ ? String.Format(LABEL_PRINT_COND_EXPR_PARAM.GetFormat(operation, Values.Count), args) : String.Empty);
                return result.ToString();
            }
        }

        /// <summary>
        /// Dispatches on the property, then inverts the result when NEGATE is set. Because
        /// inversion comes last, a negated expression whose parameters fail to parse, which yields
        /// false, evaluates to true.
        /// </summary>
        public Boolean Evaluate(LABEL_PRINT_ITEM item, LastOperationResult lastOperationResult)
        {
            Boolean result;
            switch (_Property)
            {
                case ExpressionProperty.LastOperationResult:
                    result = EvaluateExpression(lastOperationResult);
                    break;
                case ExpressionProperty.OldPrice:
                    result = EvaluateExpression(item, item.OLD_PRICE);
                    break;
                case ExpressionProperty.GoodsGroup:
                    result = EvaluateGroups(item);
                    break;
                default:
                    // A property without a branch here throws NotImplementedException rather than
                    // returning false.
                    throw new NotImplementedException();
            }
            return negate ? !result : result;
        }

        private Boolean EvaluateGroups(LABEL_PRINT_ITEM item)
        {
            // The operation is never consulted: bl decides the group match from the item's lot id
            // and all parameter values.
            return bl.EvaluateGroups(item.ID_LOT_GLOBAL, Values);
        }

        /// <summary>
        /// Compares the item value o against one right-hand number. Literal mode parses the
        /// parameters as decimals. Reference mode accepts only NewPrice and takes the item's PRICE.
        /// Example: OLD_PRICE 120, PRICE 100, Gt with a NewPrice reference gives 120 &gt; 100,
        /// which is true. Any failure to read the parameters returns false.
        /// </summary>
        private Boolean EvaluateExpression(LABEL_PRINT_ITEM item, Decimal o)
        {
            Decimal[] args;
            if (!IS_REF)
            {
                if (!LABEL_PRINT_COND_EXPR_PARAM.GetValues(_Property, values, out args))
                {
                    return false;
                }
            }
            else
            {
                Int32[] referenceArgs;
                if (!LABEL_PRINT_COND_EXPR_PARAM.GetReferenceValues(_Property, values, out referenceArgs))
                {
                    return false;
                }
                if (!ReferenceParamDescription.IsValid(referenceArgs[0], _Property))
                {
                    return false;
                }
                ReferenceParamDescription description = new ReferenceParamDescription((ReferenceParam)referenceArgs[0]);
                switch (description.ReferenceParam)
                {
                    case ReferenceParam.NewPrice:
                        args = new Decimal[] { item.PRICE };
                        break;
                    default:
                        return false;
                }
            }
            // Only args[0] is used. Operations other than the five comparisons throw
            // NotImplementedException.
            switch (_Operation)
            {
                case ExpressionOperation.Eq:
                    return o == args[0];
                case ExpressionOperation.Gt:
                    return o > args[0];
                case ExpressionOperation.Lt:
                    return o < args[0];
                case ExpressionOperation.GtOrEq:
                    return o >= args[0];
                case ExpressionOperation.LtOrEq:
                    return o <= args[0];
                default:
                    throw new NotImplementedException();
            }
        }

        public bool IS_REF
        { 
            get { return is_ref; } 
            set { is_ref = value; } 
        }

        /// <summary>
        /// Compares the integer value of the last result with the first integer parameter. IS_REF
        /// is not consulted here, and only Eq is supported.
        /// </summary>
        private Boolean EvaluateExpression(LastOperationResult o)
        {
            Int32[] args;
            if (!LABEL_PRINT_COND_EXPR_PARAM.GetValues(_Property, values, out args))
            {
                return false;
            }
            switch (_Operation)
            {
                case ExpressionOperation.Eq:
                    return (Int32)o == args[0];
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// NEGATE and IS_REF are written as 1 or 0. Each PARAM is stamped with this expression's id
        /// before it is written, and its writer also receives the property and the reference flag.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_LABEL_PRINT_COND", ID_LABEL_PRINT_COND);
            Utils.AddNode(root, "ID_LABEL_PRINT_COND_EXPR", ID_LABEL_PRINT_COND_EXPR);
            Utils.AddNode(root, "PROPERTY", PROPERTY);
            Utils.AddNode(root, "OP", OP);
            Utils.AddNode(root, "NEGATE", NEGATE ? 1 : 0);
            Utils.AddNode(root, "IS_REF", IS_REF ? 1 : 0);
            foreach (LABEL_PRINT_COND_EXPR_PARAM param in Values)
            {
                XmlNode subroot = Utils.AddNode(root, "PARAM");
                param.ID_LABEL_PRINT_COND_EXPR = ID_LABEL_PRINT_COND_EXPR;
                param.ToXml(subroot, _Property, is_ref);
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Deep copy that keeps the same ids. Parameters are cloned one by one, and bl is not
        /// copied but comes from the constructor.
        /// </summary>
        public object Clone()
        {
            LABEL_PRINT_COND_EXPR result = new LABEL_PRINT_COND_EXPR();
            result.id_label_print_cond = id_label_print_cond;
            result.id_label_print_cond_expr = id_label_print_cond_expr;
            result.property = property;
            result.operation = operation;
            result.negate = negate;
            result.is_ref = is_ref;
            foreach (LABEL_PRINT_COND_EXPR_PARAM param in values)
            {
                result.values.Add((LABEL_PRINT_COND_EXPR_PARAM)param.Clone());
            }
            return result;
        }

        #endregion
    }
}
