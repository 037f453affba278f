using System;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;

namespace ralraRex.Reporting.Core.Designer
{
	/// <summary>
	/// Opens the report designer with a "Сохранить" command (also Ctrl+S): saving raises OnSave,
	/// and the owner stores the report's layout where it keeps it (a template, the database).
	/// </summary>
	public class ReportDesignToolEx : ReportDesignTool
	{
		private readonly Form owner;
		private bool prepared;

		public ReportDesignToolEx(XtraReport report, Form owner)
			: base(report)
		{
			if (report == null)
				throw new ArgumentNullException("report");
			this.owner = owner;
		}

		/// <summary>
		/// Raised when the user saves the layout in the designer; the sender is this tool.
		/// </summary>
		public event EventHandler OnSave;

		public new XRDesignForm DesignForm
		{
			get
			{
				XRDesignForm form = base.DesignForm;
				if (!prepared)
				{
					prepared = true;
					ToolStrip commands = new ToolStrip { Dock = DockStyle.Top };
					commands.Items.Add(new ToolStripButton("Сохранить", null, delegate { Save(); }));
					form.Controls.Add(commands);
					form.KeyPreview = true;
					form.KeyDown += delegate(object sender, KeyEventArgs e)
					{
						if (e.Control && e.KeyCode == Keys.S)
							Save();
					};
				}
				return form;
			}
		}

		/// <summary>
		/// Saves the layout: the owner of the tool is told through OnSave.
		/// </summary>
		private void Save()
		{
			EventHandler handler = OnSave;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public new void ShowDesignerDialog()
		{
			XRDesignForm form = DesignForm;
			if (owner != null)
				form.ShowDialog(owner);
			else
				form.ShowDialog();
		}
	}
}
