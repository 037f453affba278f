/*
 * Tab page that holds a single TableEditorControl filling the whole page, and passes the editor's
 * Load event on as its own Load event with the page as sender. Every constructor builds the editor
 * once; with no mnemocode given, the editor gets an empty string.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Request.Summary.Client.Controls
{
	public class TableTabPage : TabPage
	{
		private TableEditorControl table;

		public TableEditorControl Table
		{
			get { return table; }
		}

		public TableTabPage(string text, string table_mnemocode) : base(text)
		{
			CreateTableEditor(table_mnemocode);
		}

		public TableTabPage(string text) : base(text)
		{
			CreateTableEditor(String.Empty);
		}

		public TableTabPage()
		{
			CreateTableEditor(String.Empty);
		}

		private void CreateTableEditor(string mnemocode)
		{
			table = new TableEditorControl();
			table.Mnemocode = mnemocode;
			table.Dock = DockStyle.Fill;
			table.Load += OnTableLoad;
			Controls.Add(table);
		}

		/// <summary>
		/// Swaps the editor as sender for this page, so subscribers get the page and can reach the
		/// editor through Table.
		/// </summary>
		private void OnTableLoad(object sender, EventArgs e)
		{
			RaiseTableLoad();
		}

		public event EventHandler Load;

		private void RaiseTableLoad()
		{
			if (Load != null)
			{
				Load(this, EventArgs.Empty);
			}
		}
		
	}
}
