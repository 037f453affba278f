/*
 * Holds one operand of a label-printing condition and converts it for use elsewhere. Each instance
 * has typed value slots, and the ExpressionProperty decides which slot is read: VALUE_MONEY for
 * OldPrice, VALUE_INT for LastOperationResult, and VALUE_UNIQUE for GoodsGroup. The static
 * GetValues overloads gather one slot from a list of parameters into a typed array or into display
 * strings. ToXml writes the matching slot. GetFormat builds the composite format string that the
 * display strings are placed into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Core;
using System.Xml;
using System.ComponentModel;
using ralraRex.LabelPrinting.Client.PriceDesigner;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class LABEL_PRINT_COND_EXPR_PARAM : ICloneable
    {
        /// <summary>
        /// Each new instance gets a fresh identifier here. Clone replaces it with the source's
        /// value, so a clone keeps the same ID_LABEL_PRINT_COND_EXPR_PARAM.
        /// </summary>
        private Guid id_label_print_cond_expr_param = Guid.NewGuid();
        private Guid id_label_print_cond_expr;
        private decimal value_money;
        private int value_int;
        private string value_char;
        private long value_bigint;
        private bool value_bool;
        private Guid value_unique;
        private string goods_group_name;

        public Guid ID_LABEL_PRINT_COND_EXPR
        {
            get { return id_label_print_cond_expr; }
            set { id_label_print_cond_expr = value; }
        }

        public Guid ID_LABEL_PRINT_COND_EXPR_PARAM
        {
            get { return id_label_print_cond_expr_param; }
            set { id_label_print_cond_expr_param = value; }
        }

        public decimal VALUE_MONEY
        {
            get { return value_money; }
            set { value_money = value; }
        }

        public int VALUE_INT
        {
            get { return value_int; }
            set { value_int = value; }
        }

        public string VALUE_CHAR
        {
            get { return value_char; }
            set { value_char = value; }
        }

        public long VALUE_BIGINT
        {
            get { return value_bigint; }
            set { value_bigint = value; }
        }

        public bool VALUE_BOOL
        {
            get { return value_bool; }
            set { value_bool = value; }
        }

        public Guid VALUE_UNIQUE
        {
            get { return value_unique; }
            set { value_unique = value; }
        }

        /// <summary>
        /// Возвращает значения свойств выражения для конкретного поля.
        /// </summary>
        /// <param name="prop">Свойство, для которого нужно вернуть значения.</param>
        /// <param name="values">Значения условий выражения.</param>
        public static bool GetValues( ExpressionProperty prop, List<LABEL_PRINT_COND_EXPR_PARAM> values, out decimal[] o )
        {
            // The array is sized to values.Count even when the property does not match. True means
            // exactly one value: two OldPrice entries still fill both slots but return false.
            o = new decimal[ values.Count ];
            switch ( prop )
            {
                case ExpressionProperty.OldPrice:
                    for ( int i = 0; i < (int) values.Count; i++ )
                    {
                        o[ i ] = values[ i ].value_money;
                    }
                    return o.Length == 1;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Возвращает значения свойств выражения для конкретного поля.
        /// </summary>
        /// <param name="prop">Свойство, для которого нужно вернуть значения.</param>
        /// <param name="values">Значения условий выражения.</param>
        public static bool GetValues( ExpressionProperty prop, List<LABEL_PRINT_COND_EXPR_PARAM> values, out int[] o )
        {
            // Same rule as the decimal overload: every value_int is copied, but the method
            // succeeds only for a single LastOperationResult value.
            o = new int[ values.Count ];
            switch ( prop )
            {
                case ExpressionProperty.LastOperationResult:
                    for ( int i = 0; i < (int) values.Count; i++ )
                    {
                        o[ i ] = values[ i ].value_int;
                    }
                    return o.Length == 1;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Возвращает значения свойств выражения для конкретного поля.
        /// </summary>
        /// <param name="prop">Свойство, для которого нужно вернуть значения.</param>
        /// <param name="values">Значения условий выражения.</param>
        public static bool GetValues( ExpressionProperty prop, List<LABEL_PRINT_COND_EXPR_PARAM> values, out Guid[] o )
        {
            // Guid.Empty entries are skipped, so the result can be shorter than the list. For
            // example, [g1, Empty, g2] gives [g1, g2] and true, while a list of only empty Guids
            // gives an empty array and false.
            switch ( prop )
            {
                case ExpressionProperty.GoodsGroup:
                    var temp = new List<Guid>();
                    for ( int i = 0; i < values.Count; i++ )
                    {
                        if ( values[ i ].value_unique != Guid.Empty )
                        {
                            temp.Add( values[ i ].value_unique );
                        }
                    }
                    o = temp.ToArray();
                    return temp.Count > 0;

                default:
                    o = new Guid[ 0 ];
                    return false;
            }
        }

        /// <summary>
        /// Возвращает значения свойств выражения для конкретного поля.
        /// </summary>
        /// <param name="prop">Свойство, для которого нужно вернуть значения.</param>
        /// <param name="values">Значения условий выражения.</param>
        public static bool GetValues( ExpressionProperty prop, List<LABEL_PRINT_COND_EXPR_PARAM> values, out string[] o )
        {
            // The string overload produces display text. GoodsGroup returns true for any count,
            // including zero. OldPrice and LastOperationResult need exactly one value. Any other
            // property returns false with an array of nulls.
            o = new string[ values.Count ];

            bool result = false;
            switch ( prop )
            {
                case ExpressionProperty.GoodsGroup:
                    for ( int i = 0; i < values.Count; i++ )
                    {
                        // Formatting through "{0}" turns a null group name into an empty string
                        // instead of a null element.
                        o[ i ] = string.Format( "{0}", values[ i ].GOODS_GROUP_NAME );
                    }
                    return true;

                case ExpressionProperty.OldPrice:
                    result = o.Length == 1;
                    if ( result == true )
                    {
                        // "n2" uses the current culture, giving group separators and two decimals,
                        // so 1234.5 can appear as "1,234.50".
                        o[ 0 ] = values[ 0 ].value_money.ToString( "n2" );
                    }
                    return result;

                case ExpressionProperty.LastOperationResult:
                    // The && short-circuits, so values[0] is read only when the list has exactly
                    // one element. A code rejected by isValid returns false and leaves o[0] null.
                    result = o.Length == 1 && LastOperationResultDescription.isValid( values[ 0 ].value_int );
                    if ( result == true )
                    {
                        o[ 0 ] = ( new LastOperationResultDescription( ( LastOperationResult ) values[ 0 ].value_int ) ).Description;
                    }
                    return result;

                default:
                    return result;
            }
        }

        /// <summary>
        /// Both identifiers are always written. When is_ref is false, only the slot matching prop
        /// is added, and a property outside the three cases adds no value node. When is_ref is
        /// true, VALUE_INT is written whatever the property.
        /// </summary>
        public void ToXml( XmlNode root, ExpressionProperty prop, bool is_ref )
        {
            Utils.AddNode( root, "ID_LABEL_PRINT_COND_EXPR_PARAM", this.ID_LABEL_PRINT_COND_EXPR_PARAM );
            Utils.AddNode( root, "ID_LABEL_PRINT_COND_EXPR", this.ID_LABEL_PRINT_COND_EXPR );
            if ( is_ref == false )
            {
                switch ( prop )
                {
                    case ExpressionProperty.OldPrice:
                        Utils.AddNode( root, "VALUE_MONEY", this.value_money );
                        break;

                    case ExpressionProperty.LastOperationResult:
                        // The int is widened to long before it is passed to Utils.AddNode.
                        Utils.AddNode( root, "VALUE_INT", (long) this.value_int );
                        break;

                    case ExpressionProperty.GoodsGroup:
                        Utils.AddNode( root, "VALUE_UNIQUE", this.value_unique );
                        break;
                }
            }
            else
            {
                // The reference path stores its value in VALUE_INT, which GetReferenceValues reads
                // back.
                Utils.AddNode( root, "VALUE_INT", (long) this.value_int );
            }
        }

        /// <summary>
        /// Возвращает формат для формирования строки значений для элемента интерфейса в соотвествии с типом операции.
        /// </summary>
        /// <returns>Формат для формирования строки значений для элемента интерфейса.</returns>
        public static string GetFormat( ExpressionOperation operation, int valuesCount )
        {
            // For In, one placeholder is added per value: valuesCount 3 gives "( {0}, {1}, {2})"
            // and 0 gives "()". Between uses two placeholders, and unknown operations yield an
            // empty string.
            switch ( operation )
            {
                case ExpressionOperation.Eq:
                case ExpressionOperation.Lt:
                case ExpressionOperation.Gt:
                case ExpressionOperation.LtOrEq:
                case ExpressionOperation.GtOrEq:
                case ExpressionOperation.EndWith:
                case ExpressionOperation.StartsWith:
                case ExpressionOperation.Contains:
                    return " {0}";
                case ExpressionOperation.In:
                    StringBuilder sb = new StringBuilder( string.Empty );
                    for ( int i = 0; i < valuesCount; i++ )
                    {
                        // Checking whether the builder is still empty keeps the comma off the
                        // first placeholder.
                        if ( ! string.IsNullOrEmpty( sb.ToString() ) )
                        {
                            sb.Append( "," );
                        }
                        sb.Append( " {" );
                        sb.Append( i.ToString() );
                        sb.Append( "}" );

                    }
                    sb.Insert( 0, "(" );
                    sb.Append( ")" );
                    return sb.ToString();

                case ExpressionOperation.Between:
                    return " {0} и {1}";
                default:
                    return string.Empty;
            }
        }

        public string GOODS_GROUP_NAME
        {
            get { return goods_group_name; }
            set { goods_group_name = value; }
        }

        public object Clone()
        {
            // The string fields are guarded against null before Clone is called. The value types
            // and Guids are copied directly.
            return new LABEL_PRINT_COND_EXPR_PARAM()
            {
                goods_group_name = this.goods_group_name == null ? null : ( string ) this.goods_group_name.Clone(),
                id_label_print_cond_expr_param = this.id_label_print_cond_expr_param,
                id_label_print_cond_expr = this.id_label_print_cond_expr,
                value_money = this.value_money,
                value_int = this.value_int,
                value_char = this.value_char == null ? null : ( string ) this.value_char.Clone(),
                value_bigint = this.value_bigint,
                value_bool = this.value_bool,
                value_unique = this.value_unique,
            };
        }

        /// <summary>
        /// For OldPrice this reads value_int, not value_money, which matches the VALUE_INT that
        /// ToXml writes when is_ref is true. Like GetValues, it reports true only for a single
        /// value.
        /// </summary>
        public static bool GetReferenceValues( ExpressionProperty property, List<LABEL_PRINT_COND_EXPR_PARAM> values, out int[] o )
        {
            o = new int[ values.Count ];
            switch ( property )
            {
                case ExpressionProperty.OldPrice:
                    for ( int i = 0; i < (int) values.Count; i++ )
                    {
                        o[ i ] = values[ i ].value_int;
                    }
                    return o.Length == 1;

                default:
                    return false;
            }
        }
    }
}
