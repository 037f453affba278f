/*
 * Node of a condition tree: it holds leaf expressions and child conditions, all combined with one
 * join. Evaluate folds every term recursively into a single boolean. ToXml flattens the tree into
 * sibling CONDITION nodes linked by ID_PARENT, TEXT renders an indented readable form, and Clone
 * copies the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.LabelPrinting.BusinessObjects;
using System.Text;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class LABEL_PRINT_COND : ICloneable
    {
        private Guid id_label_print_cond = Guid.NewGuid();
        /// <summary>
        /// Guid.Empty marks a root. ToXml overwrites this on every child with its parent's id.
        /// </summary>
        private Guid id_parent = Guid.Empty;

        private List<LABEL_PRINT_COND_EXPR> expressions = new List<LABEL_PRINT_COND_EXPR>();

        private List<LABEL_PRINT_COND> conditions = new List<LABEL_PRINT_COND>();

        private ConditionJoin join = ConditionJoin.And;

        public Guid ID_PARENT
        {
            get { return id_parent; }
            set { id_parent = value; }
        }

        public Guid ID_LABEL_PRINT_COND
        {
            get { return id_label_print_cond; }
            set { id_label_print_cond = value; }
        }

        public List<LABEL_PRINT_COND_EXPR> Expressions
        {
            get { return expressions; }
        }

        public List<LABEL_PRINT_COND> Conditions
        {
            get { return conditions; }
        }

        public ConditionJoin _Join
        {
            get { return join; }
            set { join = value; }
        }

        public String JOIN
        {
            get
            {
                return join.ToString();
            }
            set
            {
                try
                {
                    join = (ConditionJoin)Enum.Parse(typeof(ConditionJoin), value, true);
                }
                catch
                {
                    join = ConditionJoin.And;
                }
            }
        }

        /// <summary>
        /// Expressions are folded first, then child conditions, each in list order. Every term is
        /// evaluated, with no early exit once the outcome is known. A node with no terms returns
        /// true, so an empty condition matches every item. Example with Or and expressions false,
        /// true: null becomes false, then false || true gives true.
        /// </summary>
        public Boolean Evaluate(LABEL_PRINT_ITEM item, LastOperationResult lastOperationResult)
        {
            Object overallResult = null;
            foreach (LABEL_PRINT_COND_EXPR expr in Expressions)
            {
                Boolean exprResult = expr.Evaluate(item, lastOperationResult);
                overallResult = ConcatResult(overallResult, exprResult);
            }
            foreach (LABEL_PRINT_COND condition in Conditions)
            {
                Boolean condResule = condition.Evaluate(item, lastOperationResult);
                overallResult = ConcatResult(overallResult, condResule);
            }
            if (overallResult == null)
            {
                return true;
            }
            return (Boolean)overallResult;
        }

        /// <summary>
        /// Null means no term has been seen yet, so the first result is taken as is. Any join other
        /// than Or is treated as And.
        /// </summary>
        private Boolean ConcatResult(Object overallResult, Boolean concreteResult)
        {
            if (overallResult == null)
            {
                return concreteResult;
            }
            switch (_Join)
            {
                case ConditionJoin.Or:
                    return (Boolean)overallResult || concreteResult;
                default:
                    return (Boolean)overallResult && concreteResult;
            }
        }

        /// <summary>
        /// Writes this node first, then its descendants depth-first in pre-order, each as its own
        /// CONDITION directly under root. For A with children B (which has child C) and D, the
        /// order is A, B, C, D, and C's ID_PARENT is set to B's id. Child conditions never appear
        /// as EXPRESSION nodes.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            List<LABEL_PRINT_COND> _list = new List<LABEL_PRINT_COND>();
            _list.Add(this);
            GetChilds(this, _list);
            foreach (LABEL_PRINT_COND item in _list)
            {
                XmlNode subroot = Utils.AddNode(root, "CONDITION");
                Utils.AddNode(subroot, "ID_LABEL_PRINT_COND", item.ID_LABEL_PRINT_COND);
                Utils.AddNode(subroot, "ID_PARENT", item.ID_PARENT);
                Utils.AddNode(subroot, "JOIN", item.JOIN);
                foreach (LABEL_PRINT_COND_EXPR expr in item.Expressions)
                {
                    XmlNode expRoot = Utils.AddNode(subroot, "EXPRESSION");
                    // Stamps each expression with its owner's id before writing, so the stored
                    // link follows the current tree whatever value it held before.
                    expr.ID_LABEL_PRINT_COND = item.ID_LABEL_PRINT_COND;
                    expr.ToXml(expRoot);
                }
            }
        }

        /// <summary>
        /// Appends descendants recursively and, as a side effect, rewrites each child's ID_PARENT
        /// on the live objects, not only in the XML.
        /// </summary>
        private void GetChilds(LABEL_PRINT_COND cond, List<LABEL_PRINT_COND> items)
        {
            foreach (LABEL_PRINT_COND item in cond.Conditions)
            {
                item.ID_PARENT = cond.ID_LABEL_PRINT_COND;
                items.Add(item);
                GetChilds(item, items);
            }
        }



        /// <summary>
        /// Indentation depth shared by every instance. TEXT raises it on entry and lowers it on
        /// exit, so each nesting level indents two more spaces: the root renders at two spaces and
        /// its children at four.
        /// </summary>
        private static int level = 0;

        private String levelString
        {
            get
            {
                return new String(' ', level * 2);
            }
        }

        public String TEXT
        {
            get
            {
                StringBuilder result = new StringBuilder(String.Empty);
                level++;
                // Child groups come first. Each is wrapped in parentheses on its own lines, and
                // the join word sits on a line of its own between groups.
                foreach (LABEL_PRINT_COND condition in conditions)
                {
                    if (!String.IsNullOrEmpty(result.ToString()))
                    {
                        result.AppendFormat("\r\n{1}{0}\r\n", new ConditionJoinDescription(_Join).Description, levelString);
                    }
                    result.AppendFormat("{1}(\r\n{0}\r\n{1})", condition.TEXT, levelString);
                }

                // Expressions follow. The first one with nothing before it is just indented; each
                // later one starts a new line with the indent and the join word, giving "  (a)\r\n
                // и (b)".
                foreach (LABEL_PRINT_COND_EXPR expr in expressions)
                {
                    if (!String.IsNullOrEmpty(result.ToString()))
                    {
                        result.Append(String.Format("\r\n{1}{0} ", new ConditionJoinDescription(_Join).Description, levelString));
                    }
                    else
                    {
                        result.Append(levelString);
                    }
                    result.AppendFormat("{0}", expr.TEXT);
                }
                level--;
                return result.ToString();
            }
        }


        #region ICloneable Members

        /// <summary>
        /// Deep copy: expressions and child conditions are cloned recursively, and every id, parent
        /// link and join is kept.
        /// </summary>
        public object Clone()
        {
            LABEL_PRINT_COND result = new LABEL_PRINT_COND();
            result.id_label_print_cond = id_label_print_cond;
            result.id_parent = id_parent;
            result.join = join;
            foreach (LABEL_PRINT_COND_EXPR expr in expressions)
            {
                result.expressions.Add((LABEL_PRINT_COND_EXPR)expr.Clone());
            }
            foreach (LABEL_PRINT_COND condition in conditions)
            {
                result.conditions.Add((LABEL_PRINT_COND)condition.Clone());
            }
            return result;
        }

        #endregion
    }
}
