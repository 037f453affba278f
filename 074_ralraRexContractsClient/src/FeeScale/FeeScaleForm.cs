/*
 * Edit form for one fee scale row, implementing IBaseFormMethods for BaseForm. Object2Control
 * copies FEE_PERCENT, CONDITION, PARAM_VALUE and PRIORITY into the controls, and Control2Object
 * writes them back. SetControlsState turns the whole field panel on or off. ValidateObject asks
 * the FeeScaleController held in _controller whether the priority is already taken.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.FeeScale
{
    /// <summary>
    /// Форма редактирования строки шкалы наценок: процент, условие, значение параметра, приоритет.
    /// </summary>
    public class FeeScaleForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Holds every edit control, so enabling or disabling it covers all fields at once.
        /// </summary>
        private readonly TableLayoutPanel layout;
        private readonly NumericUpDown nudFeePercent;
        private readonly ComboBox cbCondition;
        private readonly NumericUpDown nudParamValue;
        private readonly NumericUpDown nudPriority;

        public FeeScaleForm()
        {
            // Unlike the other fields, the percentage may go negative, down to -1000.
            nudFeePercent = new NumericUpDown { Minimum = -1000, Maximum = 1000, DecimalPlaces = 2 };
            // The condition is a code; any code the server sends stays editable as text.
            cbCondition = new ComboBox { Items = { "EQUAL" } };
            nudParamValue = new NumericUpDown { Maximum = 999999999m, DecimalPlaces = 2 };
            nudPriority = new NumericUpDown { Maximum = 10000 };

            // Two columns: captions sized to their text, and editors stretched over the remaining
            // width.
            layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow("Наценка, %:", nudFeePercent);
            AddRow("Условие:", cbCondition);
            AddRow("Значение параметра:", nudParamValue);
            AddRow("Приоритет:", nudPriority);

            Text = DocumentType;
            ClientSize = new System.Drawing.Size(400, 190);
            Controls.Add(layout);
            // Moves the inherited pBottom to the front of the z-order; docking runs in reverse
            // z-order, so pBottom is docked after the field panel.
            Controls.SetChildIndex(pBottom, 0);
        }

        private void AddRow(string caption, Control control)
        {
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Шкала наценок"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (FEE_SCALE)editObject;

            // NumericUpDown throws for values outside its range, so stored values are clamped. A
            // FEE_PERCENT of 1500 shows as 1000 and -2000 shows as -1000; the other two fields are
            // clamped to 0 and their maxima.
            nudFeePercent.Value = Math.Max(nudFeePercent.Minimum, Math.Min(nudFeePercent.Maximum, obj.FEE_PERCENT));
            // Setting Text rather than picking an item shows whatever code is stored, whether or
            // not it is in the list.
            cbCondition.Text = obj.CONDITION;
            nudParamValue.Value = Math.Max(0, Math.Min(nudParamValue.Maximum, obj.PARAM_VALUE));
            nudPriority.Value = Math.Max(0, Math.Min(nudPriority.Maximum, obj.PRIORITY));
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (FEE_SCALE)editObject;

            obj.FEE_PERCENT = nudFeePercent.Value;
            // Only the condition is trimmed. The numbers go back as the controls hold them, so a
            // value that was clamped on load replaces the stored one.
            obj.CONDITION = cbCondition.Text.Trim();
            obj.PARAM_VALUE = nudParamValue.Value;
            obj.PRIORITY = (int)nudPriority.Value;
        }

        public void SetControlsState(bool canModify)
        {
            layout.Enabled = canModify;
        }

        /// <summary>
        /// Two scale rows of one type may not share a priority.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            // The duplicate check is done by the controller; this form only shows the message and
            // returns false.
            if (!((FeeScaleController)_controller).IsDuplicatePriority((FEE_SCALE)editObject))
                return true;

            MessageBox.Show(this, "Строка шкалы с таким приоритетом уже есть.", DocumentType, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        #endregion
    }
}
