/*
 * Dialog for the system's RAS dial-up entries: it lists entries and open connections, wraps the
 * native create, edit, delete, dial and hang-up calls, and saves the chosen entry as the program's
 * settings. The field _param is the shared state. It holds the dial parameters of the most
 * recently loaded entry, and both dialing paths and credential saving read from it. Changing the
 * selection first writes the previous entry's edited credentials back, then loads the new entry
 * into _param and the text boxes. All log text goes through AppentLine, which moves the write onto
 * the text box's thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Communication
{
	public class FrmEditRas : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button _btnCreate;
		private System.Windows.Forms.Button _btnDelete;
		private System.Windows.Forms.Button _btnRefresh;
		private System.Windows.Forms.ListBox _lbEntries;
		private System.Windows.Forms.Button _btnEdit;
		private System.Windows.Forms.TextBox _txbUserName;
		private System.Windows.Forms.TextBox _txbPassword;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button _btnConnect;
		private System.Windows.Forms.ListBox _lbActiveConnections;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _txbLog;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button _btnHelp;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button _btnDisconnect;

		/// <summary>
		/// Stays empty until RefreshProperties succeeds once, so SaveParameters skips saving while
		/// no entry has been loaded.
		/// </summary>
		private ralraRex.Communication.Ras.RASDIALPARAMS _param;
		private System.Windows.Forms.Button _btnClear;
		private ralraRex.Communication.Ras.RasDialFuncDelegate _callcackFunc;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown _numRepeatAttemptCount;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown _numInterval;
		private System.Windows.Forms.Button _btnMakeActive;
		private System.ComponentModel.IContainer components;

		public FrmEditRas()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// RasDialFunc only writes the three callback values to the log.
			_callcackFunc = new Ras.RasDialFuncDelegate(RasDialFunc);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
 
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmEditRas));
			this._btnCreate = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnRefresh = new System.Windows.Forms.Button();
			this._lbEntries = new System.Windows.Forms.ListBox();
			this._btnEdit = new System.Windows.Forms.Button();
			this._txbUserName = new System.Windows.Forms.TextBox();
			this._txbPassword = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._btnConnect = new System.Windows.Forms.Button();
			this._lbActiveConnections = new System.Windows.Forms.ListBox();
			this._btnDisconnect = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._txbLog = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this._btnHelp = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._btnClear = new System.Windows.Forms.Button();
			this._btnMakeActive = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this._numRepeatAttemptCount = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this._numInterval = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this._numRepeatAttemptCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// _btnCreate
			// 
			this._btnCreate.Image = ((System.Drawing.Image)(resources.GetObject("_btnCreate.Image")));
			this._btnCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnCreate.Location = new System.Drawing.Point(280, 64);
			this._btnCreate.Name = "_btnCreate";
			this._btnCreate.Size = new System.Drawing.Size(112, 23);
			this._btnCreate.TabIndex = 3;
			this._btnCreate.Text = "Создать...";
			this.toolTip1.SetToolTip(this._btnCreate, "&Добавить новое соединение с интернетом");
			this._btnCreate.Click += new System.EventHandler(this.button1_Click);
			// 
			// _btnDelete
			// 
			this._btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("_btnDelete.Image")));
			this._btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnDelete.Location = new System.Drawing.Point(280, 128);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(112, 23);
			this._btnDelete.TabIndex = 13;
			this._btnDelete.Text = "Удалить...";
			this.toolTip1.SetToolTip(this._btnDelete, "&Удалить выбранное соединение");
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnRefresh
			// 
			this._btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("_btnRefresh.Image")));
			this._btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnRefresh.Location = new System.Drawing.Point(280, 192);
			this._btnRefresh.Name = "_btnRefresh";
			this._btnRefresh.Size = new System.Drawing.Size(112, 23);
			this._btnRefresh.TabIndex = 15;
			this._btnRefresh.Text = "Обновить";
			this.toolTip1.SetToolTip(this._btnRefresh, "&Обновить список всех соединений");
			this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
			// 
			// _lbEntries
			// 
			this._lbEntries.Location = new System.Drawing.Point(8, 32);
			this._lbEntries.Name = "_lbEntries";
			this._lbEntries.Size = new System.Drawing.Size(264, 69);
			this._lbEntries.TabIndex = 1;
			this.toolTip1.SetToolTip(this._lbEntries, "Список всех соединений, зарегистрированных в системе");
			this._lbEntries.SelectedIndexChanged += new System.EventHandler(this._lbEntries_SelectedIndexChanged);
			// 
			// _btnEdit
			// 
			this._btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("_btnEdit.Image")));
			this._btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnEdit.Location = new System.Drawing.Point(280, 96);
			this._btnEdit.Name = "_btnEdit";
			this._btnEdit.Size = new System.Drawing.Size(112, 23);
			this._btnEdit.TabIndex = 4;
			this._btnEdit.Text = "Изменить...";
			this.toolTip1.SetToolTip(this._btnEdit, "&Изменить выбранное соединение");
			this._btnEdit.Click += new System.EventHandler(this._btnEdit_Click);
			// 
			// _txbUserName
			// 
			this._txbUserName.Location = new System.Drawing.Point(120, 112);
			this._txbUserName.Name = "_txbUserName";
			this._txbUserName.Size = new System.Drawing.Size(152, 20);
			this._txbUserName.TabIndex = 6;
			this._txbUserName.Text = "";
			this.toolTip1.SetToolTip(this._txbUserName, "Имя пользователя для соединения с интернет");
			// 
			// _txbPassword
			// 
			this._txbPassword.Location = new System.Drawing.Point(120, 136);
			this._txbPassword.Name = "_txbPassword";
			this._txbPassword.Size = new System.Drawing.Size(152, 20);
			this._txbPassword.TabIndex = 8;
			this._txbPassword.Text = "";
			this.toolTip1.SetToolTip(this._txbPassword, "Пароль пользователя");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Имя &пользователя:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 136);
			this.label3.Name = "label3";
			this.label3.TabIndex = 7;
			this.label3.Text = "Пароль:";
			// 
			// _btnConnect
			// 
			this._btnConnect.Image = ((System.Drawing.Image)(resources.GetObject("_btnConnect.Image")));
			this._btnConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnConnect.Location = new System.Drawing.Point(280, 32);
			this._btnConnect.Name = "_btnConnect";
			this._btnConnect.Size = new System.Drawing.Size(112, 23);
			this._btnConnect.TabIndex = 2;
			this._btnConnect.Text = "Cоединить";
			this.toolTip1.SetToolTip(this._btnConnect, "&Соединить с интернетом");
			this._btnConnect.Click += new System.EventHandler(this._btnConnect_Click);
			// 
			// _lbActiveConnections
			// 
			this._lbActiveConnections.Location = new System.Drawing.Point(8, 240);
			this._lbActiveConnections.Name = "_lbActiveConnections";
			this._lbActiveConnections.Size = new System.Drawing.Size(264, 69);
			this._lbActiveConnections.TabIndex = 18;
			this.toolTip1.SetToolTip(this._lbActiveConnections, "Список открытых соединений");
			// 
			// _btnDisconnect
			// 
			this._btnDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("_btnDisconnect.Image")));
			this._btnDisconnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnDisconnect.Location = new System.Drawing.Point(280, 224);
			this._btnDisconnect.Name = "_btnDisconnect";
			this._btnDisconnect.Size = new System.Drawing.Size(112, 23);
			this._btnDisconnect.TabIndex = 16;
			this._btnDisconnect.Text = "Разорвать";
			this.toolTip1.SetToolTip(this._btnDisconnect, "&Разорвать соединение");
			this._btnDisconnect.Click += new System.EventHandler(this._btnDisconnect_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "С&оединения:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 216);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(264, 23);
			this.label4.TabIndex = 17;
			this.label4.Text = "О&ткрытые соединения:";
			// 
			// _txbLog
			// 
			this._txbLog.Location = new System.Drawing.Point(8, 344);
			this._txbLog.Multiline = true;
			this._txbLog.Name = "_txbLog";
			this._txbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._txbLog.Size = new System.Drawing.Size(264, 168);
			this._txbLog.TabIndex = 20;
			this._txbLog.Text = "";
			this.toolTip1.SetToolTip(this._txbLog, "Информация об ошибках");
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 320);
			this.label5.Name = "label5";
			this.label5.TabIndex = 19;
			this.label5.Text = "&Консоль:";
			// 
			// _btnHelp
			// 
			this._btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("_btnHelp.Image")));
			this._btnHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnHelp.Location = new System.Drawing.Point(280, 344);
			this._btnHelp.Name = "_btnHelp";
			this._btnHelp.Size = new System.Drawing.Size(112, 23);
			this._btnHelp.TabIndex = 21;
			this._btnHelp.Text = "Информация";
			this.toolTip1.SetToolTip(this._btnHelp, "Информация об ошибке");
			this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
			// 
			// _btnClear
			// 
			this._btnClear.Image = ((System.Drawing.Image)(resources.GetObject("_btnClear.Image")));
			this._btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnClear.Location = new System.Drawing.Point(280, 376);
			this._btnClear.Name = "_btnClear";
			this._btnClear.Size = new System.Drawing.Size(112, 23);
			this._btnClear.TabIndex = 22;
			this._btnClear.Text = "О&чистить";
			this.toolTip1.SetToolTip(this._btnClear, "Информация об ошибке");
			this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
			// 
			// _btnMakeActive
			// 
			this._btnMakeActive.Image = ((System.Drawing.Image)(resources.GetObject("_btnMakeActive.Image")));
			this._btnMakeActive.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnMakeActive.Location = new System.Drawing.Point(280, 160);
			this._btnMakeActive.Name = "_btnMakeActive";
			this._btnMakeActive.Size = new System.Drawing.Size(112, 23);
			this._btnMakeActive.TabIndex = 14;
			this._btnMakeActive.Text = "Сохранить";
			this.toolTip1.SetToolTip(this._btnMakeActive, "&Сделать выбранное соединение активным");
			this._btnMakeActive.Click += new System.EventHandler(this._btnMakeActive_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 160);
			this.label6.Name = "label6";
			this.label6.TabIndex = 9;
			this.label6.Text = "Попыток до&звона:";
			// 
			// _numRepeatAttemptCount
			// 
			this._numRepeatAttemptCount.Location = new System.Drawing.Point(120, 160);
			this._numRepeatAttemptCount.Minimum = new System.Decimal(new int[] {
																				   1,
																				   0,
																				   0,
																				   0});
			this._numRepeatAttemptCount.Name = "_numRepeatAttemptCount";
			this._numRepeatAttemptCount.Size = new System.Drawing.Size(152, 20);
			this._numRepeatAttemptCount.TabIndex = 10;
			this._numRepeatAttemptCount.Value = new System.Decimal(new int[] {
																				 1,
																				 0,
																				 0,
																				 0});
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 184);
			this.label7.Name = "label7";
			this.label7.TabIndex = 11;
			this.label7.Text = "Интервал, с:";
			// 
			// _numInterval
			// 
			this._numInterval.Location = new System.Drawing.Point(120, 184);
			this._numInterval.Maximum = new System.Decimal(new int[] {
																		 10000,
																		 0,
																		 0,
																		 0});
			this._numInterval.Minimum = new System.Decimal(new int[] {
																		 3,
																		 0,
																		 0,
																		 0});
			this._numInterval.Name = "_numInterval";
			this._numInterval.Size = new System.Drawing.Size(152, 20);
			this._numInterval.TabIndex = 12;
			this._numInterval.Value = new System.Decimal(new int[] {
																	   3,
																	   0,
																	   0,
																	   0});
			// 
			// FrmEditRas
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 520);
			this.Controls.Add(this._numRepeatAttemptCount);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this._txbLog);
			this.Controls.Add(this._txbPassword);
			this.Controls.Add(this._txbUserName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._btnConnect);
			this.Controls.Add(this._lbEntries);
			this.Controls.Add(this._btnRefresh);
			this.Controls.Add(this._btnDelete);
			this.Controls.Add(this._btnCreate);
			this.Controls.Add(this._btnEdit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._lbActiveConnections);
			this.Controls.Add(this._btnDisconnect);
			this.Controls.Add(this.label4);
			this.Controls.Add(this._btnHelp);
			this.Controls.Add(this._btnClear);
			this.Controls.Add(this.label7);
			this.Controls.Add(this._numInterval);
			this.Controls.Add(this._btnMakeActive);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmEditRas";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Настройка соединения с Интернет";
			this.Load += new System.EventHandler(this.FrmEditRas_Load);
			((System.ComponentModel.ISupportInitialize)(this._numRepeatAttemptCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numInterval)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// A nonzero return, whether from cancellation or an error, leaves the entry list
			// unrefreshed.
			int nRet = Ras.RasCreatePhonebookEntry(this.Handle, null);

			if (nRet != 0)
			{
				return;
			}
			FillEntries();
		}

		private void FrmEditRas_Load(object sender, System.EventArgs e)
		{
			// Fills both lists as soon as the form opens.
			_btnRefresh_Click(sender, e);
		}

		private void _btnRefresh_Click(object sender, System.EventArgs e)
		{
			FillEntries();
			RefreshActiveConnectionList();
		}

		private void FillEntries()
		{
			try 
			{
				_lbEntries.Items.Clear();
				string[] entries = Ras.GetEntries();

				for (int i = 0; i < entries.Length; i++)
				{
					_lbEntries.Items.Add(entries[i]);
				}
				if (entries.Length > 0)
				{
					// Setting the index raises SelectedIndexChanged, so the first entry's
					// credentials are loaded into the text boxes straight away.
					_lbEntries.SelectedIndex = 0;
				}
			}
			catch (Exception ex) 
			{
				Log(ex.Message );
			}
		}

		private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			if (_lbEntries.SelectedItem == null)
			{
				return;
			}
			if (MessageBox.Show("Вы действительно хотите удалить выбранное соединение?", 
				this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The null phonebook argument selects the system's default phonebook, the same one
				// GetEntries lists from.
				int nRet = Ras.RasDeleteEntry(null, _lbEntries.SelectedItem.ToString());
				if (nRet != 0)
				{
					return;
				}
				FillEntries();
			}
		}

		private void _btnEdit_Click(object sender, System.EventArgs e)
		{
			if (_lbEntries.SelectedItem == null)
			{
				return;
			}
			int nRet = Ras.RasEditPhonebookEntry(this.Handle, null, _lbEntries.SelectedItem.ToString());
			if (nRet != 0)
			{
				return;
			}
			FillEntries();
		}

		private void SaveParameters()
		{
			// Nothing is written when no entry has been loaded yet or when both text boxes still
			// match the stored values.
			if (_param.szEntryName == null || _param.szEntryName == string.Empty)
			{
				return;
			}
			if (_param.szUserName == _txbUserName.Text && _param.szPassword == _txbPassword.Text)
			{
				return;
			}
			_param.szUserName = _txbUserName.Text;
			_param.szPassword = _txbPassword.Text;
			// This flag is the native call's remove-password argument, so an empty password box
			// clears the stored password for the entry.
			bool logonCredentialsAreSaved = _param.szPassword == string.Empty;

			int nRet = Ras.RasSetEntryDialParams(null, ref _param, logonCredentialsAreSaved);
			if(nRet != 0)
			{
				Log("RAS error = " + nRet.ToString());
			}
		}

		private void RefreshProperties()
		{
			if (_lbEntries.SelectedItem == null)
			{
				return;
			}
			bool p;
			Ras.RASDIALPARAMS param = new Ras.RASDIALPARAMS();
			// The native API reads swSize to tell which layout of the structure it was given, so
			// it must be set before the call.
			param.swSize = System.Runtime.InteropServices.Marshal.SizeOf( typeof(Ras.RASDIALPARAMS));
			param.szEntryName = _lbEntries.SelectedItem.ToString();
			int nRet = Ras.RasGetEntryDialParams(null, ref param, out p);
			
			if (nRet != 0)
			{
				Log("RAS error = " + nRet.ToString());
				return;
			}
			_txbUserName.Text = param.szUserName;
			_txbPassword.Text = param.szPassword;

			// _param is replaced only on success, so after a RAS error it still describes the
			// previously loaded entry.
			_param = param;
		}

		private void RefreshActiveConnectionList()
		{
			try 
			{
				Ras.RASCONN[] conns = Ras.GetConnections();

				_lbActiveConnections.Items.Clear();

				foreach(Ras.RASCONN conn in conns)
				{
					_lbActiveConnections.Items.Add(conn.szEntryName);
				}
				// The array is kept in the same order as the list items, so _btnDisconnect_Click
				// can index it by SelectedIndex.
				_lbActiveConnections.Tag = conns;
			}
			catch (Exception ex)
			{
				Log(ex.Message);
			}
		}

		private void _lbEntries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The order matters because RefreshProperties overwrites _param and the text boxes,
			// and swapping these calls would discard the edits made to the previous entry.
			SaveParameters();
			RefreshProperties();
		}

		
		private void RasDialFunc(int unMsg, int rasconnstate, int dwError)
		{
			Log(string.Format("Connection callback: {0}, {1}, {2}", unMsg, rasconnstate, dwError));
		}
		
		private void _btnConnect_Click(object sender, System.EventArgs e)
		{
			IntPtr ptrHandle = IntPtr.Zero;

			// Dials the entry held in _param, using the credentials as they were loaded or last
			// saved rather than the current text box contents.
			int nRet = Ras.RasDial(IntPtr.Zero, null, ref _param, 0,  null, ref ptrHandle);

			if (nRet != 0)
			{
				Log("RAS error = " + nRet.ToString());
				// RasDial can return a connection handle even when it fails, and that handle has
				// to be hung up to release it.
				if (ptrHandle != IntPtr.Zero)
				{
					Ras.RasHangUp(ptrHandle);
				}
				return;
			}

			RefreshActiveConnectionList();
		}

		private void Log(string message)
		{
			AppentLine(message );
		}

		private void _btnHelp_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Dials through RasConnection using _param plus the repeat count (at least 1) and
				// interval (3 to 10000 seconds) set in the form.
				ralraRex.Communication.RasConnection.RasDial(_param.szEntryName, 
					_param.szUserName, _param.szPassword, _param.szPhoneNumber, 
					(int)_numRepeatAttemptCount.Value, (int)_numInterval.Value);
			}
			catch (Exception ex)
			{
				this.AppentLine(ex.Message);
			}
			RefreshActiveConnectionList();
		}

		private void _btnDisconnect_Click(object sender, System.EventArgs e)
		{
			int Index = _lbActiveConnections.SelectedIndex;
			if (Index > -1)
			{
				Ras.RASCONN[] conns = _lbActiveConnections.Tag as Ras.RASCONN[];

				if (conns != null)
				{
					// For example, selecting the second listed connection gives Index 1 and hangs
					// up conns[1].hrasconn.
					int nRet = Ras.RasHangUp(conns[Index].hrasconn);
					if (nRet != 0)
					{
						MessageBox.Show("RAS error = " + nRet.ToString());
						return;
					}
					RefreshActiveConnectionList();
				}
			}
		}

		private void _btnClear_Click(object sender, System.EventArgs e)
		{
			_txbLog.Text = String.Empty;
		}

		public delegate void AppentLineDelegate(string line, params string[] args );
		public void AppentLineSync(string message, params string[] args)
		{
			// The message is treated as a format string, so any literal braces in it must be
			// doubled.
			_txbLog.AppendText(string.Format(message, args ));
			_txbLog.AppendText(Environment.NewLine);
		}
		public void AppentLine(string message, params string[] args )
		{
			// The two slots match AppentLineSync's parameters, and args is passed as one array for
			// its params parameter.
			object[] parameters = new object[2];
			parameters[0] = message;
			parameters[1] = args; 
			// Invoke runs AppentLineSync on the thread that owns the text box, so callers on other
			// threads can log too.
			_txbLog.Invoke(new AppentLineDelegate(AppentLineSync), parameters );
		}

		private void _btnMakeActive_Click(object sender, System.EventArgs e)
		{
			if (_lbEntries.SelectedItem == null)
			{
				return;
			}
			try 
			{
				string entityName = _lbEntries.SelectedItem.ToString();
				// Only Yes saves the settings, while No and Cancel both leave them unchanged.
				if (DialogResult.Yes == MessageBox.Show(string.Format("Сделать выбранное соединение ({0}) активным?", entityName ),
					"F3 TAIL", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question ))
				{
					InternetSettings settings = new InternetSettings();
					settings.EntityName = entityName;
					settings.UserName = _txbUserName.Text;
					settings.Password = _txbPassword.Text;
					// The phone number is always saved empty, and the credentials come from the
					// text boxes as currently typed.
					settings.PhoneNumber = string.Empty;
					settings.RepeatAttempCount = (int)_numRepeatAttemptCount.Value;
					settings.IntervalSeconds = (int)_numInterval.Value;
					InternetSettings.SaveSettings (settings );
				}
			}
			catch(Exception ex)
			{
				Log("Ошибка при сохранении настроек модемного соединения. " + ex.Message );
			}
		}
	}
}
