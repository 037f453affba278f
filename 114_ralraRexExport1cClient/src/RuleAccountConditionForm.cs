/*
 * Dialog that edits one rule account condition: a goods report field picked from a selector, one
 * of four comparison operators and a check value. A grid action calls InitForm before ShowDialog
 * to load, copy or create the condition, and Object2Control then fills the controls from it. On OK
 * the fields are validated, Control2Object writes them back, the business layer saves the object,
 * and DialogResult OK tells the caller to refresh. The condition object and its business layer
 * instance live for the whole dialog.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Controls.Windows;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;
using System;
using System.Windows.Forms;
using System.Data;

namespace ralraRex.Export1c.Client
{
    public partial class RuleAccountConditionForm : WindowBase
    {
        /// <summary>
        /// Set by InitForm; every later method assumes it is non-null.
        /// </summary>
        private RULE_ACCOUNT_CONDITION rule_account_condition = null;
        private RULE_ACCOUNT_CONDITION_BL rule_account_condition_bl = new RULE_ACCOUNT_CONDITION_BL();

        public RuleAccountConditionForm()
        {
            InitializeComponent();
            this.Shown += new EventHandler(RuleAccountConditionForm_Shown);
            this.buttonOk.Click += new EventHandler(ButtonOk_Click);
            this.buttonCancel.Click += new EventHandler(ButtonCancel_Click);
            this.textField.ButtonClick += new EventHandler(TextField_ButtonClick);
        }

        /// <summary>
        /// In edit and copy modes itemId is the condition to load; any other mode creates a new
        /// condition bound to idRuleAccount. A null result ends in an exception that names the id.
        /// </summary>
        public void InitForm(long itemId, long idRuleAccount, EEditMode editMode)
        {
            switch (editMode)
            {
                case EEditMode.MODE_EDIT:
                    rule_account_condition = rule_account_condition_bl.Load((long)itemId);
                    break;
                case EEditMode.MODE_COPY:
                    rule_account_condition = rule_account_condition_bl.Load((long)itemId);
                    rule_account_condition.ID_RULE_ACCOUNT_CONDITION_GLOBAL = Guid.NewGuid();
                    break;
                default:
                    rule_account_condition = new RULE_ACCOUNT_CONDITION();
                    rule_account_condition.ID_RULE_ACCOUNT = idRuleAccount;
                    break;
            }

            if (rule_account_condition == null)
                throw new Exception(String.Format("Не найден объект {0} для редактирования", itemId));

            Object2Control();
        }

        private void RuleAccountConditionForm_Shown(object sender, EventArgs e)
        {
            textField.Focus();
            // An operator not among the four items leaves the index at -1 after Object2Control, so
            // the first item "=" becomes the default.
            if (comboOperator.SelectedIndex < 0)
                comboOperator.SelectedIndex = 0;
        }

        private void TextField_ButtonClick(object sender, System.EventArgs e)
        {
            // Opens the goods report list in simple select mode with an empty @WHERE parameter and
            // copies the chosen row's TEXT into the read-only field.
            using (PluginFormView selector = AppManager.GetPluginView("REPORT_GOODS"))
            {
                selector.Grid().SetParameterValue("@WHERE", "");
                if (selector == null) return;
                selector.SelectMode = ESelectMode.MODE_SIMPLE;
                selector.StartPosition = FormStartPosition.CenterScreen;
                selector.ShowDialog();

                if (selector.SelectResult)
                {
                    this.textField.Text = Utils.GetString(selector.Grid().SelectedRow()["TEXT"]);
                }
            }
        }

        private void Object2Control()
        {
            // An id of zero or less means no field has been chosen yet, so the text stays empty.
            if (rule_account_condition.ID_REPORT_GOODS > 0)
            {
                REPORT_GOODS_BL report_goods_bl = new REPORT_GOODS_BL();
                REPORT_GOODS report_goods = report_goods_bl.Load(rule_account_condition.ID_REPORT_GOODS);
                this.textField.Text = report_goods.TEXT;
            }

            // Matching is by item text; for example "<>" gives index 1.
            this.comboOperator.SelectedIndex = this.comboOperator.Items.IndexOf(rule_account_condition.OPERATOR);
            this.textValue.Text = rule_account_condition.CHECK_VALUE;
        }

        private void Control2Object()
        {
            // Only the display text is kept in the control, so the id is looked up again from the
            // trimmed text on save.
            if (this.textField.Text != null && this.textField.Text.Trim() != String.Empty)
            {
                REPORT_GOODS_BL report_goods_bl = new REPORT_GOODS_BL();
                rule_account_condition.ID_REPORT_GOODS = report_goods_bl.GetIdByText(this.textField.Text.Trim());
            }
                
            rule_account_condition.OPERATOR = this.comboOperator.Text;
            rule_account_condition.CHECK_VALUE = this.textValue.Text;
        }

        private bool ValidControl()
        {
            // Stops at the first blank field and moves focus to it.
            if (this.textField.Text == null || this.textField.Text.Trim() == String.Empty)
            {
                Raiserror("Не заполнено поле \"Поле товарного отчета\" !");
                this.textField.Focus();
                return false;
            }

            if (this.textValue.Text == null || this.textValue.Text.Trim() == String.Empty)
            {
                Raiserror("Не заполнено поле \"Значение\" !");
                this.textValue.Focus();
                return false;
            }

            return true;
        }

        private void ButtonOk_Click(object sender, System.EventArgs e)
        {
            // Any exception from the lookup or the save is shown in a message box, and the dialog
            // stays open with its input.
            try
            {
                if (ValidControl())
                {
                    this.Control2Object();
                    rule_account_condition_bl.Save(rule_account_condition);
                    // Setting OK is what makes the calling grid action refresh.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Raiserror(ex.Message);
            }
        }

        private void ButtonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void Raiserror(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
