/*
 * A settings panel for an option's FTP connection, made of three text boxes and a test button.
 * Object2Control reads the address, login and password from a SYS_OPTION_FTP built around the
 * given SYS_OPTION and fills the boxes. Control2Object assigns the box contents back through a new
 * wrapper around the given option. The test button sends a directory-listing request with whatever
 * is currently typed and reports the outcome in a message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.OptionsEx
{
	/// <summary>
	/// Summary description for UCSysOptonFtp.
	/// </summary>
	public class UCSysOptonFtp : UserControl, ISysOptionEditor
	{
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
		private ralraRex.Controls.NewControls.ralraRexTextEdit _ftpAddressControl;
		private ralraRex.Controls.NewControls.ralraRexTextEdit _loginControl;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
		private ralraRex.Controls.NewControls.ralraRexTextEdit _passwordControl;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
		private ralraRex.Controls.NewControls.ralraRexButton _testButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public UCSysOptonFtp()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region ISysOptionEditor Members

		public UserControl Control
		{
			get { return this; }
		}

		/// <summary>
		/// Returns null whatever the fields hold, so nothing is rejected here.
		/// </summary>
		public Exception ValidateValues()
		{
			return null;
		}
		#endregion
		
		#region Код

		private bool TestConnection()
		{
			try
			{
				System.Net.FtpWebRequest request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(FtpAddress);
				request.Credentials = new System.Net.NetworkCredential(FtpUserName, FtpPassword);
				request.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
				System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)request.GetResponse();
				
				if (response != null)
					return true;

				return false;
			}
			catch(Exception)
			{
				return false;
			}		
		}

		public void Control2Object(SYS_OPTION item)
		{
			SYS_OPTION_FTP ftpOption = new SYS_OPTION_FTP(item);
			ftpOption.FtpAddress = this.FtpAddress;
			ftpOption.FtpUserName = this.FtpUserName;
			ftpOption.FtpPassword = this.FtpPassword;
		}

		public void Object2Control(SYS_OPTION item)
		{
			// Does the reverse of Control2Object, using the same wrapper type to read the option.
			SYS_OPTION_FTP ftpOption = new SYS_OPTION_FTP(item);
			FtpAddress = ftpOption.FtpAddress;
			FtpUserName = ftpOption.FtpUserName;
			FtpPassword = ftpOption.FtpPassword;
		}

		/// <summary>
		/// These properties read and write the boxes' Text directly, so the values always match
		/// what is on screen.
		/// </summary>
		private string FtpAddress
		{
			get { return _ftpAddressControl.Text; }
			set { _ftpAddressControl.Text = value; }
		}

		private string FtpUserName
		{
			get { return _loginControl.Text; }
			set { _loginControl.Text = value; }
		}

		private string FtpPassword
		{
			get { return _passwordControl.Text; }
			set { _passwordControl.Text = value; }
		}

		/// <summary>
		/// The click handler is wired in InitializeComponent.
		/// </summary>
		private void _testButton_Click(object sender, EventArgs e)
		{
			if (TestConnection())
				MessageBox.Show("Соединение c FTP сервером установлено успешно");
			else
				MessageBox.Show("Не верные параметры соединения с FTP сервером");
		}


		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here, and base.Dispose still runs in every
			// case.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._testButton = new ralraRex.Controls.NewControls.ralraRexButton();
			this._passwordControl = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this._loginControl = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this._ftpAddressControl = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.SuspendLayout();
			// 
			// _testButton
			// 
			this._testButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._testButton.Location = new System.Drawing.Point(219, 81);
			this._testButton.Name = "_testButton";
			this._testButton.Size = new System.Drawing.Size(75, 23);
			this._testButton.TabIndex = 6;
			this._testButton.Text = "Проверить";
			this._testButton.UseCompatibleTextRendering = true;
			this._testButton.UseVisualStyleBackColor = true;
			this._testButton.Click += new System.EventHandler(this._testButton_Click);
			// 
			// _passwordControl
			// 
			this._passwordControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._passwordControl.BackColor = System.Drawing.SystemColors.Window;
			this._passwordControl.DataMember = null;
			this._passwordControl.EnterMoveNextControl = true;
			this._passwordControl.Location = new System.Drawing.Point(74, 55);
			this._passwordControl.Name = "_passwordControl";
			this._passwordControl.NumericOnly = false;
			this._passwordControl.PasswordChar = '*';
			this._passwordControl.Size = new System.Drawing.Size(220, 20);
			this._passwordControl.TabIndex = 5;
			this._passwordControl.Value = "";
			// 
			// ralraRexLabel3
			// 
			this.ralraRexLabel3.AutoSize = true;
			this.ralraRexLabel3.Location = new System.Drawing.Point(5, 58);
			this.ralraRexLabel3.Name = "ralraRexLabel3";
			this.ralraRexLabel3.Size = new System.Drawing.Size(48, 13);
			this.ralraRexLabel3.TabIndex = 4;
			this.ralraRexLabel3.Text = "Пароль:";
			// 
			// _loginControl
			// 
			this._loginControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._loginControl.BackColor = System.Drawing.SystemColors.Window;
			this._loginControl.DataMember = null;
			this._loginControl.EnterMoveNextControl = true;
			this._loginControl.Location = new System.Drawing.Point(74, 29);
			this._loginControl.Name = "_loginControl";
			this._loginControl.NumericOnly = false;
			this._loginControl.Size = new System.Drawing.Size(220, 20);
			this._loginControl.TabIndex = 3;
			this._loginControl.Value = "";
			// 
			// ralraRexLabel2
			// 
			this.ralraRexLabel2.AutoSize = true;
			this.ralraRexLabel2.Location = new System.Drawing.Point(5, 32);
			this.ralraRexLabel2.Name = "ralraRexLabel2";
			this.ralraRexLabel2.Size = new System.Drawing.Size(41, 13);
			this.ralraRexLabel2.TabIndex = 2;
			this.ralraRexLabel2.Text = "Логин:";
			// 
			// _ftpAddressControl
			// 
			this._ftpAddressControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._ftpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			this._ftpAddressControl.DataMember = null;
			this._ftpAddressControl.EnterMoveNextControl = true;
			this._ftpAddressControl.Location = new System.Drawing.Point(74, 3);
			this._ftpAddressControl.Name = "_ftpAddressControl";
			this._ftpAddressControl.NumericOnly = false;
			this._ftpAddressControl.Size = new System.Drawing.Size(220, 20);
			this._ftpAddressControl.TabIndex = 1;
			this._ftpAddressControl.Value = "";
			// 
			// ralraRexLabel1
			// 
			this.ralraRexLabel1.AutoSize = true;
			this.ralraRexLabel1.Location = new System.Drawing.Point(5, 6);
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size(63, 13);
			this.ralraRexLabel1.TabIndex = 0;
			this.ralraRexLabel1.Text = "FTP адрес:";
			// 
			// UCSysOptonFtp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._testButton);
			this.Controls.Add(this._passwordControl);
			this.Controls.Add(this.ralraRexLabel3);
			this.Controls.Add(this._loginControl);
			this.Controls.Add(this.ralraRexLabel2);
			this.Controls.Add(this._ftpAddressControl);
			this.Controls.Add(this.ralraRexLabel1);
			this.Name = "UCSysOptonFtp";
			this.Size = new System.Drawing.Size(300, 107);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
