/*
 * Two editing controls let a user set the parameter values of a label or price-tag condition
 * expression through IExpressionParamEditingControl. SetValue loads a list of
 * LABEL_PRINT_COND_EXPR_PARAM into the control. GetValue clears expr.Values and adds fresh
 * parameters built from the control's current state. Each control raises ValueChanged when its
 * selection changes. The goods-group control holds several groups, each with a GUID and a name,
 * while the combo box holds a single LastOperationResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Элемент управления для редактирования набора групп товаров в условии этикетки/ценника
    /// </summary>
    public class GoodsGroupEditingControl : UCPluginMultiSelect, IExpressionParamEditingControl
    {
        public GoodsGroupEditingControl()
        {
            Mnemocode = "GOODS_GROUP";
            // The base control's list-change notification is forwarded to ValueChanged, so a
            // change in the chosen groups reaches whoever listens to this control.
            this.ValuesListChangedNew += new ValuesListChangedEventHandler(OnValuesListChanged);
        }

        private EventHandler _valueChanged;
        public event EventHandler ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValuesListChanged(object sender, ValuesListChangedEventArgs e)
        {
            // The base ValuesListChangedEventArgs is passed on as plain EventArgs, with this
            // control as the sender.
            if (_valueChanged != null)
                _valueChanged(this, e);
        }

        #region IExpressionParamEditingControl Members

        public Control Control
        {
            get { return this; }
        }

        public void SetValue(List<LABEL_PRINT_COND_EXPR_PARAM> value, bool isRef)
        {
            // Items are cleared first, so a second SetValue call replaces the list instead of
            // appending to it.
            this.Items.Clear();
            Guid[] values;
            if(LABEL_PRINT_COND_EXPR_PARAM.GetValues(ExpressionProperty.GoodsGroup, value, out values))
            {
                foreach(Guid gg in values)
                {
                    // The display name comes from the parameter whose VALUE_UNIQUE matches the
                    // GUID. A GUID with no matching parameter is skipped and does not appear in
                    // the list.
                    LABEL_PRINT_COND_EXPR_PARAM param = value.Find(p => p.VALUE_UNIQUE == gg);
                    if(param != null)
                        this.Items.Add(new DataRowItem(0, gg, string.Empty, param.GOODS_GROUP_NAME));
                }                
            }
        }

        public void GetValue(LABEL_PRINT_COND_EXPR expr)
        {
            // The expression's values are rebuilt from the items: each item becomes one parameter
            // with its GUID and display text, and any earlier values are dropped.
            expr.Values.Clear();
            foreach(DataRowItem itm in Items)
            {
                var param = new LABEL_PRINT_COND_EXPR_PARAM();
                param.VALUE_UNIQUE = itm.Guid;
                param.GOODS_GROUP_NAME = itm.Text;
                expr.Values.Add(param);
            }
        }

        public void Init(LABEL_PRINT_COND_EXPR expr)
        {
        }

        #endregion        
    }

    /// <summary>
    /// Комбобокс LastOperationResult
    /// </summary>
    public class LastOperationResultEditingControl : ComboBox, IExpressionParamEditingControl
    {
        public LastOperationResultEditingControl()
        {
            // DropDownList limits the user to the listed values, with no free text.
            DropDownStyle = ComboBoxStyle.DropDownList;

            // One entry is added for each LastOperationResult member, in the order Enum.GetValues
            // returns them, which is by underlying value.
            Array values = Enum.GetValues(typeof(LastOperationResult));
            foreach(LastOperationResult val in values)
            {
                Items.Add(new LastOperationResultDescription(val));
            }
        }

        private EventHandler _valueChanged;
        public event EventHandler ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            if (_valueChanged != null)
                _valueChanged(this, e);
        }

        #region IExpressionParamEditingControl Members
        
        public Control Control
        {
            get { return this; }
        }

        public void SetValue(List<LABEL_PRINT_COND_EXPR_PARAM> value, bool isRef)
        {
            isRef = false;
            int[] values;
            if (LABEL_PRINT_COND_EXPR_PARAM.GetValues(ExpressionProperty.LastOperationResult, value, out values))
            {
                // Only the first integer value is used, and only when isValid accepts it;
                // otherwise the current selection is left as it is.
                if (LastOperationResultDescription.isValid(values[0]))
                {
                    this.SelectedItem = new LastOperationResultDescription((LastOperationResult)values[0]);
                }
            }
        }

        public void GetValue(LABEL_PRINT_COND_EXPR expr)
        {
            expr.Values.Clear();
            // With nothing selected, ItemNotPrinted is written, so the expression always ends up
            // with exactly one parameter.
            LastOperationResult val = LastOperationResult.ItemNotPrinted;
            if (this.SelectedItem != null)
            {
                val = ((LastOperationResultDescription)this.SelectedItem).Type;
            }
            var param = new LABEL_PRINT_COND_EXPR_PARAM();
            // The enum is stored as an integer in VALUE_INT, the same form SetValue reads back.
            param.VALUE_INT = (int)val;
            expr.Values.Add(param);
        }

        public void Init(LABEL_PRINT_COND_EXPR expr)
        {
            
        }

        #endregion
    }
}
