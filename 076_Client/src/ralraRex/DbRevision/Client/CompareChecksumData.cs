/*
 * Shows a document's own and counterparty checksum data as read-only text side by side. Init takes
 * a DOC_CHECKSUM_DOC, sets the title from its name and passes each of its two XML strings through
 * DataText; a null document clears both panes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
	/// <summary>
	/// Окно сравнения итоговых данных документа: свои (CHECKSUM_DATA) и полученные от контрагента
	/// (CHECKSUM_DATA_REMOTE), рядом.
	/// </summary>
	public class CompareChecksumData : Form
	{
		private TableLayoutPanel tlpMain;
		private Label lblLocal;
		private Label lblRemote;
		private TextBox txtLocal;
		private TextBox txtRemote;

		public CompareChecksumData()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Показывает данные документа; без документа окно очищается.
		/// </summary>
		public void Init(DOC_CHECKSUM_DOC doc)
		{
			Text = doc == null ? "Сравнение данных документа" : string.Format("Сравнение данных документа: {0}", doc.DOCUMENT_NAME);
			txtLocal.Text = doc == null ? string.Empty : DataText(doc.CHECKSUM_DATA);
			txtRemote.Text = doc == null ? string.Empty : DataText(doc.CHECKSUM_DATA_REMOTE);
		}

		/// <summary>
		/// Итоговые данные из XML-строки в виде текста; пустая строка - нет данных.
		/// </summary>
		internal static string DataText(string xml)
		{
			// Null and empty both give the fixed "Нет данных" text, so XmlDocument is never fed an
			// empty string.
			if (string.IsNullOrEmpty(xml))
				return "Нет данных";
			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.LoadXml(xml);
			}
			catch (XmlException)
			{
				// Text that isn't well-formed XML is shown as it is instead of failing the whole
				// window.
				return xml;
			}
			// Only parsed XML reaches here; the shown text is whatever CHECKSUM_DATA.ToString
			// gives after FromXml loads it.
			CHECKSUM_DATA data = new CHECKSUM_DATA();
			data.FromXml(xmlDoc);
			return data.ToString();
		}

		private void InitializeComponent()
		{
			this.tlpMain = new TableLayoutPanel();
			this.lblLocal = new Label();
			this.lblRemote = new Label();
			this.txtLocal = new TextBox();
			this.txtRemote = new TextBox();
			this.tlpMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tlpMain.RowCount = 2;
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.lblLocal, 0, 0);
			this.tlpMain.Controls.Add(this.lblRemote, 1, 0);
			this.tlpMain.Controls.Add(this.txtLocal, 0, 1);
			this.tlpMain.Controls.Add(this.txtRemote, 1, 1);
			this.tlpMain.Dock = DockStyle.Fill;
			this.tlpMain.Name = "tlpMain";
			// 
			// lblLocal
			// 
			this.lblLocal.Dock = DockStyle.Fill;
			this.lblLocal.Name = "lblLocal";
			this.lblLocal.Text = "Данные в базе";
			// 
			// lblRemote
			// 
			this.lblRemote.Dock = DockStyle.Fill;
			this.lblRemote.Name = "lblRemote";
			this.lblRemote.Text = "Данные контрагента";
			// 
			// txtLocal
			// 
			this.txtLocal.Dock = DockStyle.Fill;
			this.txtLocal.Multiline = true;
			this.txtLocal.Name = "txtLocal";
			this.txtLocal.ReadOnly = true;
			this.txtLocal.ScrollBars = ScrollBars.Vertical;
			// 
			// txtRemote
			// 
			this.txtRemote.Dock = DockStyle.Fill;
			this.txtRemote.Multiline = true;
			this.txtRemote.Name = "txtRemote";
			this.txtRemote.ReadOnly = true;
			this.txtRemote.ScrollBars = ScrollBars.Vertical;
			// 
			// CompareChecksumData
			// 
			this.ClientSize = new Size(560, 300);
			this.Controls.Add(this.tlpMain);
			this.Name = "CompareChecksumData";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Сравнение данных документа";
			this.tlpMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
