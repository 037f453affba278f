/*
 * A Windows Forms plugin window that lists database checks from CHECK_DATABASE_BL in a grid, lets
 * the user flag which checks to run and which to correct, and passes the list to Check, logging
 * any text it returns. The grid's DataSource list is shared state: Load sets it, the edit guard
 * and key handler read and change its items, and the check button hands the whole list back to the
 * business layer. A second button, enabled only if replication was not reported active at load,
 * shows items marked for deletion and, after confirmation and a successful backup, deletes them
 * one by one. GetReplicationInfo is a static helper that turns replication status rows from a
 * stored procedure into a fixed-width text table.
 */
using System;
using System.Text;
using ralraRex.Client.Core.DeletedItems;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.MetaData.Client;
using ralraRex.Server.Core;
using ralraRex.Controls;
using ralraRex.MetaData.Core.MetaGe;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Client.Core
{
	/// <summary>
	/// Host window for the database check and the deletion of marked items; its controls are built
	/// in InitializeComponent.
	/// </summary>
	public class CheckDatabase : PluginBase
	{
		private System.Windows.Forms.Button buttonCheckDatabase;
		private System.Windows.Forms.Button buttonDeleteMark;
		private TableEditorControl gridDocs;
		private System.Windows.Forms.GroupBox groupBoxCheckDatabase;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;


		public CheckDatabase()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckDatabase));
            this.buttonCheckDatabase = new System.Windows.Forms.Button();
            this.buttonDeleteMark = new System.Windows.Forms.Button();
            this.gridDocs = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.groupBoxCheckDatabase = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxCheckDatabase.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCheckDatabase
            // 
            this.buttonCheckDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCheckDatabase.Location = new System.Drawing.Point(12, 441);
            this.buttonCheckDatabase.Name = "buttonCheckDatabase";
            this.buttonCheckDatabase.Size = new System.Drawing.Size(92, 28);
            this.buttonCheckDatabase.TabIndex = 0;
            this.buttonCheckDatabase.Text = "Выполнить";
            this.buttonCheckDatabase.Click += new System.EventHandler(this.buttonCheckDatabase_Click);
            // 
            // buttonDeleteMark
            // 
            this.buttonDeleteMark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDeleteMark.Location = new System.Drawing.Point(24, 493);
            this.buttonDeleteMark.Name = "buttonDeleteMark";
            this.buttonDeleteMark.Size = new System.Drawing.Size(239, 28);
            this.buttonDeleteMark.TabIndex = 3;
            this.buttonDeleteMark.Text = "Удалить объекты помеченные на удаление";
            this.buttonDeleteMark.Click += new System.EventHandler(this.buttonDeleteMark_Click);
            // 
            // gridDocs
            // 
            this.gridDocs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDocs.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridDocs.DataSource = null;
            this.gridDocs.Location = new System.Drawing.Point(12, 19);
            this.gridDocs.Margin = new System.Windows.Forms.Padding(4);
            this.gridDocs.Mnemocode = "CHECK_DATABASE";
            this.gridDocs.Name = "gridDocs";
            this.gridDocs.ObjectList = null;
            this.gridDocs.SearchingEnabled = true;
            this.gridDocs.Size = new System.Drawing.Size(759, 416);
            this.gridDocs.TabIndex = 4;
            // 
            // groupBoxCheckDatabase
            // 
            this.groupBoxCheckDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCheckDatabase.Controls.Add(this.label1);
            this.groupBoxCheckDatabase.Controls.Add(this.gridDocs);
            this.groupBoxCheckDatabase.Controls.Add(this.buttonCheckDatabase);
            this.groupBoxCheckDatabase.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCheckDatabase.Name = "groupBoxCheckDatabase";
            this.groupBoxCheckDatabase.Size = new System.Drawing.Size(778, 475);
            this.groupBoxCheckDatabase.TabIndex = 5;
            this.groupBoxCheckDatabase.TabStop = false;
            this.groupBoxCheckDatabase.Text = "Проверка состояния БД";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(142, 0);
            this.label1.MaximumSize = new System.Drawing.Size(13, 13);
            this.label1.MinimumSize = new System.Drawing.Size(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "?";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            // 
            // CheckDatabase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(795, 524);
            this.Controls.Add(this.buttonDeleteMark);
            this.Controls.Add(this.groupBoxCheckDatabase);
            this.Name = "CheckDatabase";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Проверка состояния базы данных";
            this.Load += new System.EventHandler(this.CheckDatabase_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DocRecalc_KeyDown);
            this.groupBoxCheckDatabase.ResumeLayout(false);
            this.groupBoxCheckDatabase.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private void CheckDatabase_Load(object sender, System.EventArgs e)
		{
			AppManager.RegisterForm(this, "");

		    // Checked once at load; replicationIsActive also returns false when its query raises
		    // SqlException, so the button is enabled then.
		    buttonDeleteMark.Enabled = !replicationIsActive();
		    // The list bound here is cast back to List<CHECK_DATABASE> by the edit guard and the
		    // check button, so it must stay that type.
		    gridDocs.DataSource = new CHECK_DATABASE_BL().List();
		    gridDocs.DataGridView.MultiSelect = true;
		    gridDocs.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		    gridDocs.DataGridView.KeyDown += OnGridDocsKeyDon;
		    // Only cells whose value is a string get wrapping, so long check descriptions show in
		    // full.
		    foreach (DataGridViewRow row in gridDocs.DataGridView.Rows)
		    {
		        foreach (DataGridViewCell cell in row.Cells)
		        {
		            var value = cell.Value as string;
		            if (value != null)
		            {
                        cell.Style.WrapMode = DataGridViewTriState.True;
		            }
		        }
		    }

            // Blocks editing of the IS_CORRECT column on rows whose item is not correctable; every
            // other column, and IS_CORRECT on correctable rows, edits normally. The item is found
            // by indexing the bound list with the grid row index.
            gridDocs.DataGridView.CellBeginEdit += (obj, e1) =>
                {
                    e1.Cancel = !((List<CHECK_DATABASE>)gridDocs.DataSource)[e1.RowIndex].IS_CORRECTABLE 
                        && gridDocs.DataGridView.Columns[e1.ColumnIndex].Name == "IS_CORRECT";
                };

			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.WindowState = FormWindowState.Normal;
			Invalidate();
		}

	    /// <summary>
	    /// Plain Space flips IS_RUN on every selected row. Shift+Space has KeyData Space|Shift, so
	    /// it fails the first test and reaches the second branch, which flips IS_CORRECT only on
	    /// correctable rows and sets it to false elsewhere.
	    /// </summary>
	    private void OnGridDocsKeyDon(object sender, KeyEventArgs e)
	    {
	        if (e.KeyData == Keys.Space)
	        {
                ((DataGridView)sender).BeginEdit(false);
                for (int i = 0; i < ((DataGridView)sender).SelectedRows.Count; i++)
	            {
	                DataGridViewRow selectedRow = ((DataGridView)sender).SelectedRows[i];
	                // The grid row's position in Rows is used as the index into the BindingSource
	                // to reach the bound item.
	                CHECK_DATABASE checkDatabase = (CHECK_DATABASE)this.gridDocs.BindingSource[((DataGridView)sender).Rows.IndexOf(selectedRow)];
                    checkDatabase.IS_RUN = !checkDatabase.IS_RUN;
                    // ResetItem makes the grid redraw the row, because the flag was changed on the
                    // object and not through a cell.
                    this.gridDocs.BindingSource.ResetItem(((DataGridView) sender).Rows.IndexOf(selectedRow));
	            }
                ((DataGridView)sender).EndEdit();
                // Marks the key as consumed so the grid does not also handle the space itself.
                e.SuppressKeyPress = true;
                e.Handled = true;
	        }
            else if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Space )
            {
                ((DataGridView)sender).BeginEdit(false);
                for (int i = 0; i < ((DataGridView)sender).SelectedRows.Count; i++)
                {
                    DataGridViewRow selectedRow = ((DataGridView)sender).SelectedRows[i];
                    var checkDatabase = (CHECK_DATABASE)this.gridDocs.BindingSource[((DataGridView)sender).Rows.IndexOf(selectedRow)];
                    checkDatabase.IS_CORRECT = checkDatabase.IS_CORRECTABLE ? !checkDatabase.IS_CORRECT : false;
                    this.gridDocs.BindingSource.ResetItem(((DataGridView)sender).Rows.IndexOf(selectedRow));
                }
                ((DataGridView)sender).EndEdit();
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
	    }

        /// <summary>
        /// Runs a scalar SQL function and returns its bool. The result is false when no table or
        /// row comes back, or when the query throws SqlException.
        /// </summary>
        public static bool replicationIsActive()
		{
			DataService_BL bl = new DataService_BL();
			bool res = false;
			try
			{
				DataSet ds = bl.Execute("SELECT dbo.FN_REPLICATION_IS_ACTIVE()");
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
					res = (bool) ds.Tables[0].Rows[0][0];
				return res;
			}
			catch (SqlException)
			{
				return false;	
			}
		}

		/// <summary>
		/// Wired to the form's KeyDown, so Escape closes the window.
		/// </summary>
		private void DocRecalc_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
				Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void buttonDeleteMark_Click(object sender, EventArgs e)
		{
			DELETED_ITEMS_BL db = new DELETED_ITEMS_BL();
			List<DELETED_DOCUMENT> allDocs;
			List<DELETED_DICT> allDicts;
			// Both lists are read before the dialog opens, and the same lists are used for
			// deletion after OK.
			db.GetDeleted(out allDocs, out allDicts);

			using (DeletedItemsForm f = new DeletedItemsForm())
			{
				f.Init(allDocs, allDicts);
				DialogResult dr = f.ShowDialog();

				// Backup runs only after OK, because && short-circuits; if it returns false,
				// nothing is deleted.
				if (dr == DialogResult.OK && DoBackup.Backup())
				{
					// One action log entry is written for the whole run, before any item is
					// removed.
					ActionLogger.GetInstance().WriteAction(0, Guid.Empty, "CLEAR_DELETED", "Удаление элементов (элементы справочников, документы), помеченных на удаление", SecurityContextEx.USER_GUID);
					
					foreach (DELETED_DOCUMENT td in allDocs)
					{
						try
						{

							// Each document goes in its own call, so a SqlException such as one
							// caused by references only skips that document; the rest are still
							// tried.
							db.ClearDeleted(new List<DELETED_DOCUMENT>(new[] {td}), new List<DELETED_DICT>());
							Logger.Info(string.Format("Документ {0} успешно удален", string.Format("{0}: {1} от {2:dd.MM.yyyy}", td.TABLE_NAME_DESCR, td.MNEMOCODE, td.DATE)));
						}
						catch (SqlException ex)
						{
							Logger.Error(string.Format("Нельзя удалить документ {0}. На этот документ существуют ссылки.\r\n{1}", string.Format("{0}: {1} от {2:dd.MM.yyyy}", td.TABLE_NAME_DESCR, td.MNEMOCODE, td.DATE), ex.Message));
						}
					}

					// Dictionary items are processed after all documents, again one per call with
					// the error logged and the loop going on.
					foreach (DELETED_DICT td in allDicts)
					{
						try
						{
							db.ClearDeleted(new List<DELETED_DOCUMENT>(), new List<DELETED_DICT>(new[] {td}));
							Logger.Info(string.Format("Элемент {0} успешно удален", string.Format("{0}: {1}", td.TABLE_NAME_DESCR, td.NAME)));
						}
						catch (SqlException ex)
						{
							Logger.Error(string.Format("Нельзя удалить элемент {0}. На этот элемент существуют ссылки.\r\n{1}", string.Format("{0}: {1}", td.TABLE_NAME_DESCR, td.NAME), ex.Message));
						}
					}
				}
			}
		}

        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            Logger.Info(e.ToString());
        }

        private void buttonCheckDatabase_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset in finally, so it is restored even when Check throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                CHECK_DATABASE_BL bl = new CHECK_DATABASE_BL();
                // Check gets the grid's list with the IS_RUN and IS_CORRECT flags the user set; a
                // non-empty result is written to the log.
                string str = bl.Check((List<CHECK_DATABASE>)gridDocs.DataSource);
                if (!string.IsNullOrEmpty(str))
                    Logger.Info(str);
            }
            catch (Exception ex)
            {
                // Any exception from the check is shown to the user in a dialog and is not
                // rethrown.
                ralraRex.Common.Logger.ShowDialog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// One row of the replication status result, filled by SqlLoader from the stored
        /// procedure's first table.
        /// </summary>
        internal class ExchangeContractorSessions
        {
            public string MODEL { get; set; }

            public string SENT_OK { get; set; }

            public string RESP_OK { get; set; }

            public string CONTRACTOR { get; set; }
        }

        /// <summary>
        /// Groups contractor sessions under a single model value.
        /// </summary>
        internal class ReplicationExchangeInfo
        {
            public string Model { get; }
            public List<ExchangeContractorSessions> ContractorSessions { get; } = new List<ExchangeContractorSessions>();

            public ReplicationExchangeInfo(string model)
            {
                this.Model = model;
            }
        }

        /// <summary>
        /// Builds one block per model: a title, an underline of '=' as long as the title, a header,
        /// and two text lines per contractor between '-' rules. On SqlException it returns an empty
        /// string; other exceptions propagate.
        /// </summary>
        public static string GetReplicationInfo()
        {
            try
            {
                var dataService = new DataService_BL();
                var ds = new DataSet();
                using (var conn = new SqlConnection(dataService.ConnectionString))
                {
                    using (var sda = new SqlDataAdapter("USP_GET_REPLICATION_STATUS", conn))
                    {
                        sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                        // Fill opens and closes the connection itself, so no explicit Open is
                        // needed.
                        sda.Fill(ds);
                    }
                }
                var replicationInfos = new List<ReplicationExchangeInfo>();
                var loader = new SqlLoader<ExchangeContractorSessions>();
                var sessions = loader.GetList(ds.Tables[0]);
                // The contractor column starts as wide as its header (10 characters) and grows to
                // the longest contractor name; a 15-character name makes it 15.
                int contractorLeftLen = "Контрагент".Length;
                foreach (var session in sessions)
                {
                    // Linear search keeps groups in order of first appearance; string.Equals also
                    // treats two null models as equal, so null models share one group.
                    var replicationExchangeInfo = replicationInfos.Find(i => string.Equals(i.Model, session.MODEL));
                    if (replicationExchangeInfo == null)
                    {
                        replicationExchangeInfo = new ReplicationExchangeInfo(session.MODEL);
                        replicationInfos.Add(replicationExchangeInfo);
                    }
                    replicationExchangeInfo.ContractorSessions.Add(session);
                    if (session.CONTRACTOR != null &&
                        contractorLeftLen < session.CONTRACTOR.Length)
                    {
                        contractorLeftLen = session.CONTRACTOR.Length;
                    }
                }

                // A negative width left-aligns in composite formatting, so a width of 15 becomes
                // {0,-15}.
                contractorLeftLen *= -1;
                var resultSb = new StringBuilder();
                foreach (var replicationInfo in replicationInfos)
                {
                    resultSb.AppendLine(replicationInfo.Model ?? string.Empty);
                    resultSb.AppendLine(new string('=', replicationInfo.Model == null ? 0 : replicationInfo.Model.Length));
                    var header = string.Format("{0," + contractorLeftLen + "} {1,-14} {2,-14}", "Контрагент",
                        "Сформированные", "Доставленные");
                    resultSb.AppendLine(header);
                    foreach (var contractorSession in replicationInfo.ContractorSessions)
                    {
                        // Splits on the first CRLF into at most two parts: "a\r\nb\r\nc" gives "a"
                        // and "b\r\nc". A value without CRLF yields one part and is printed as
                        // empty on both lines.
                        var sentOkArr = contractorSession.SENT_OK?.Split(new[] { "\r\n" }, 2, StringSplitOptions.None) ?? new string[0];
                        var respOkArr = contractorSession.RESP_OK?.Split(new[] { "\r\n" }, 2, StringSplitOptions.None) ?? new string[0];
                        var outSentOk1 = sentOkArr.Length == 2 ? sentOkArr[0] : string.Empty;
                        var outRespOk1 = respOkArr.Length == 2 ? respOkArr[0] : string.Empty;
                        var outSentOk2 = sentOkArr.Length == 2 ? sentOkArr[1] : string.Empty;
                        var outRespOk2 = respOkArr.Length == 2 ? respOkArr[1] : string.Empty;

                        // The first line carries the contractor name with the first part of each
                        // status; the second line leaves the name column blank.
                        var replicationInfo1 =
                            string.Format("{0," + contractorLeftLen + "}|{1,-14}|{2,-14}", contractorSession.CONTRACTOR ?? string.Empty,
                                outSentOk1, outRespOk1);
                        var replicationInfo2 =
                            string.Format("{0," + contractorLeftLen + "}|{1,-14}|{2,-14}", string.Empty,
                                outSentOk2, outRespOk2);

                        // Rules use the header's length, so they match the table width set by
                        // contractorLeftLen.
                        resultSb.AppendLine(new string('-', header.Length));
                        resultSb.AppendLine(replicationInfo1);
                        resultSb.AppendLine(replicationInfo2);
                    }
                    resultSb.AppendLine(new string('-', header.Length));

                    resultSb.AppendLine();
                }

                return resultSb.ToString();
            }
            catch (SqlException)
            {
                return string.Empty;
            }
        }

	}
}
