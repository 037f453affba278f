// Written for the build: the class was missing from the first commit. HelpAdd finds it on the HELP
// plug-in form and prefills a new request's name from FilterName; the list is filtered by it the way
// the other filter components of the suite pass their values (one XML string).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Help.Client
{
	/// <summary>
	/// Фильтр списка обращений по наименованию
	/// </summary>
	public class HelpFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		private IPluginForm _pluginForm;
		private MetaComponent _metaComponent;
		private Label lName;
		private TextBox tbName;

		public HelpFilterComponent()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Наименование, по которому отбираются обращения
		/// </summary>
		[XmlProperty("NAME")]
		public string FilterName
		{
			get { return tbName.Text; }
			set { tbName.Text = value; }
		}

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			_pluginForm = pluginForm;
			_metaComponent = metaComponent;
		}

		public void RefreshData()
		{
		}

		public void EditParameters(MetaComponent metaComponent)
		{
		}

		public Control Control
		{
			get { return this; }
		}

		public MetaComponent MetaComponent
		{
			get { return _metaComponent; }
		}

		public bool UseMinDate
		{
			get { return false; }
		}

		public ArrayList GetValues(MetaFilter metaFilter)
		{
			ArrayList values = new ArrayList();
			values.Add(ObjectXmlSerializer.ToXml(this).InnerXml);
			return values;
		}

		private void tbName_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter applies the filter to the list.
			if (e.KeyCode != Keys.Enter)
				return;
			PluginFormView pluginFormView = _pluginForm as PluginFormView;
			if (pluginFormView != null)
				pluginFormView.RefreshForm(false);
		}

		private void InitializeComponent()
		{
			this.lName = new Label();
			this.tbName = new TextBox();
			this.SuspendLayout();
			this.lName.AutoSize = true;
			this.lName.Location = new Point(3, 6);
			this.lName.Name = "lName";
			this.lName.Text = "Наименование:";
			this.tbName.Location = new Point(95, 3);
			this.tbName.Name = "tbName";
			this.tbName.Size = new Size(250, 20);
			this.tbName.TabIndex = 0;
			this.tbName.KeyDown += new KeyEventHandler(this.tbName_KeyDown);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lName);
			this.Controls.Add(this.tbName);
			this.Name = "HelpFilterComponent";
			this.Size = new Size(350, 26);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
