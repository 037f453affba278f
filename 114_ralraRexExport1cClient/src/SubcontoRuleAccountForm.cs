/*
 * Dialog that edits one link between a rule account, a subconto and a goods-report field. Callers
 * call an InitForm overload first, then ShowDialog. The picker buttons copy only display names
 * into the read-only text boxes. On Ok, Control2Object turns those names back into ids by lookup,
 * and Subconto2RuleAccountSave then either runs the stored procedure or updates an existing row.
 * The dialog result tells the caller whether to refresh.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;
using ralraRex.Controls.Windows;

namespace ralraRex.Export1c.Client
{
    public partial class SubcontoRuleAccountForm : WindowBase
	{
		/// <summary>
		/// Ids of the selected subconto, the rule, the goods-report field and the link being edited;
		/// zero means not chosen yet (a new link), and Object2Control loads a name only for ids
		/// above zero.
		/// </summary>
		private long _id_subconto;
		private long _id_rule_account;
        private long _id_report_goods;
        private long _id_subconto_2_rule_account;

		/// <summary>
		/// The handlers are attached after InitializeComponent because the controls exist only from
		/// then on.
		/// </summary>
		public SubcontoRuleAccountForm()
		{
			InitializeComponent();

			this.Shown += new EventHandler(SubcontoForm_Shown);
			buttonOk.Click += new EventHandler(ButtonOk_Click);
			buttonCancel.Click += new EventHandler(ButtonCancel_Click);
			textField.ButtonClick += new EventHandler(TextField_ButtonClick);
			textSubconto.ButtonClick += new EventHandler(TextSubconto_ButtonClick);
		}

        /// <summary>
        /// Id-based setup leaves the link id at its initial zero, so saving a fresh form goes to
        /// the stored procedure. It fills the text boxes from whichever ids are above zero.
        /// </summary>
        public void InitForm(long id_rule_account, long id_report_goods, long id_subconto)
        {
            _id_subconto = id_subconto;
            _id_rule_account = id_rule_account;
            _id_report_goods = id_report_goods;
            
            Object2Control();
        }

        /// <summary>
		/// Инициализация формы
		/// </summary>
		/// <param name="id_rule_account"></param>
		/// <param name="subconto"></param>
		/// <param name="field"></param>
		/// <param name="id_subconto_2_rule_account">Связь, которая изменяется; 0 - новая связь</param>
		public void InitForm(long id_rule_account, string subconto, string field, long id_subconto_2_rule_account = 0)
		{

            // Name-based setup does no database read. The subconto and goods-report ids stay at
            // zero here and are resolved from the texts only when Ok is pressed.
            _id_rule_account = id_rule_account;
            _id_subconto_2_rule_account = id_subconto_2_rule_account;
            textSubconto.Text = subconto;
            textField.Text = field;
		}

        #region Form Controls
        
		void SubcontoForm_Shown(object sender, EventArgs e)
		{
			textSubconto.Focus();
		}

		private void TextField_ButtonClick(object sender, EventArgs e)
		{
			using (PluginFormView view = AppManager.GetPluginView("REPORT_GOODS"))
			{
				if (view == null)
					return;
				view.Grid().SetParameterValue("@WHERE", "");
				
				view.SelectMode = ESelectMode.SelectOneRow;
				view.StartPosition = FormStartPosition.CenterScreen;
				view.ShowDialog();
				if (view.SelectResult)
					textField.Text = Utils.GetString(view.Grid().SelectedRow()["TEXT"]);
				

			}
		}

		/// <summary>
		/// Same picker flow for SUBCONTO, copying the NAME column.
		/// </summary>
		private void TextSubconto_ButtonClick(object sender, EventArgs e)
		{
			using (PluginFormView view = AppManager.GetPluginView("SUBCONTO"))
			{
				if (view == null)
					return;
				view.Grid().SetParameterValue("@WHERE", "");

				view.SelectMode = ESelectMode.SelectOneRow;
				view.StartPosition = FormStartPosition.CenterScreen;
				view.ShowDialog();

				if (view.SelectResult)
					textSubconto.Text = Utils.GetString(view.Grid().SelectedRow()["NAME"]);
			}
        }
        #endregion

        #region BL

        /// <summary>
        /// For each id above zero, loads its record and shows the name. Ids of zero or below skip
        /// the lookup and leave the text box as it was.
        /// </summary>
        private void Object2Control()
		{
            if (_id_subconto > 0)
            {
                SUBCONTO_BL subconto = new SUBCONTO_BL();
                SUBCONTO record = subconto.Load(_id_subconto);

                textSubconto.Text = record.NAME;
            }
            if (_id_report_goods > 0)
            {
                REPORT_GOODS_BL reportGoods = new REPORT_GOODS_BL();
                REPORT_GOODS record = reportGoods.Load(_id_report_goods);

                textField.Text = record.TEXT;
            }
		}
        
		/// <summary>
		/// A blank text box keeps the id already held. Otherwise the trimmed text replaces that id
		/// with whatever the name lookup returns.
		/// </summary>
		private void Control2Object()
		{
            if ((textSubconto.Text != null) && (textSubconto.Text.Trim() != ""))
            {
                SUBCONTO_BL subconto = new SUBCONTO_BL();
                _id_subconto = subconto.GetIdByName(textSubconto.Text.Trim());
            }
            if ((textField.Text != null) && (textField.Text.Trim() != ""))
            {
                REPORT_GOODS_BL reportGoods = new REPORT_GOODS_BL();
                _id_report_goods = reportGoods.GetIdByText(textField.Text.Trim());
            }
		}

        #endregion

        #region Buttons

        /// <summary>
        /// Checks the subconto before the field, so when both are empty only the subconto error
        /// shows and that box gets focus.
        /// </summary>
        private bool ValidControl()
        {
            if ((textSubconto.Text == null) || (textSubconto.Text.Trim() == ""))
            {
                Raiserror("Не заполнено поле \"Субконто\" !");
                textSubconto.Focus();
                return false;
            }
            if ((textField.Text == null) || (textField.Text.Trim() == ""))
            {
                Raiserror("Не заполнено поле \"Поле товарного отчета\" !");
                textField.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Once validation passes, the dialog always closes, returning OK only when the save
        /// reported success. An exception from a lookup or from opening the connection is shown
        /// instead, and the dialog stays open.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidControl())
                {
                    Control2Object();
                    DialogResult = (Subconto2RuleAccountSave() ? DialogResult.OK : DialogResult.Cancel);
                    Close();
                }
            }
            catch (Exception ex)
            {
                Raiserror(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only if the stored procedure (for an edited link, the update of its row) ran
        /// without an exception; exceptions inside it are logged, not shown.
        /// </summary>
        private bool Subconto2RuleAccountSave()
        {
            bool bResult = false;

            DataService_BL dataService = new ralraRex.MetaData.Server.DataService_BL();
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                // For example, a link id of 15 runs the UPDATE text with @ID_ROW 15. A link id of
                // 0 runs USP_SUBCONTO_2_RULE_ACCOUNT_SAVE with the rule, goods-report and subconto
                // ids.
                using (SqlCommandEx command = new ralraRex.MetaData.Server.SqlCommandEx(_id_subconto_2_rule_account > 0 ? "UPDATE SUBCONTO_2_RULE_ACCOUNT SET ID_REPORT_GOODS = @ID_REPORT_GOODS, ID_SUBCONTO = @ID_SUBCONTO WHERE ID_SUBCONTO_2_RULE_ACCOUNT = @ID_ROW" : "USP_SUBCONTO_2_RULE_ACCOUNT_SAVE", conn)
                )
                {
                    try
                    {
                        command.AddParameterIn("@ID_RULE_ACCOUNT", SqlDbType.BigInt, _id_rule_account);
                        command.AddParameterIn("@ID_REPORT_GOODS", System.Data.SqlDbType.BigInt, _id_report_goods);
                        command.AddParameterIn("@ID_SUBCONTO", System.Data.SqlDbType.BigInt, _id_subconto);
                        if (_id_subconto_2_rule_account > 0)
                            command.AddParameterIn("@ID_ROW", SqlDbType.BigInt, _id_subconto_2_rule_account);
                        // The command type must follow the same link-id test as the text choice;
                        // otherwise the UPDATE statement would be sent as a procedure name.
                        command.CommandType = _id_subconto_2_rule_account > 0 ? CommandType.Text : CommandType.StoredProcedure;
                        command.ExecuteNonQuery();

                        bResult = true;
                    }
                    catch (Exception e)
                    {
                        Logger.ErrorException(e);
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Cancel tells the calling grid action not to refresh.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e) { DialogResult = DialogResult.Cancel; Close(); }
        #endregion

        /// <summary>
        /// Shows the message in a modal error box; the caller continues once the box is closed.
        /// </summary>
        private void Raiserror(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }
}
