/*
 * Filter strip for a plugin form with one text box. GetValues packs the typed text into a single
 * reused filter object (the raw text plus its Cyrillic and Latin transliterations), serializes it
 * to XML and returns that XML as the only list element. Pressing Enter in the box asks the hosting
 * form to refresh. Initialize must be called first to supply that form; until then Enter does
 * nothing.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MKB10
{
	public class MKB10FilterPanel : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		private IContainer components;
		private Label lblFilter;
		private TextBox txtFilter;

        private IPluginForm _pluginForm = null;
		private MetaComponent _metaComponent = null;

		/// <summary>
		/// Created once in the constructor and reused; each GetValues call overwrites all three
		/// fields, so nothing from an earlier call is kept.
		/// </summary>
		private MKB10Filter _filter = null;

        public string FilterText
        {
            get
            {
                return this.txtFilter.Text;
            }
            set
            {
                this.txtFilter.Text = value;
            }
        }

		public MKB10FilterPanel()
		{
			this.InitializeComponent();
			_filter = new MKB10Filter();
		}

        // IPluginComponent
        public Control Control
        {
            get
            {
                return this;
            }
        }

        public void EditParameters(MetaComponent metaComponent)
        {

        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
        }

        public MetaComponent MetaComponent
        {
            get
            {
                return _metaComponent;
            }
        }

        // IDataSourceFilterValues
        public void RefreshData()
        {
        }

        public bool UseMinDate
        {
            get
            {
                return false;
            }
        }

		/// <summary>
		/// The result always holds exactly one element, the inner XML of the filter object. An
		/// empty box still yields one element, with empty Orig and empty transliterations.
		/// </summary>
		public ArrayList GetValues(MetaFilter metaFilter)
		{
            _filter.Orig = this.FilterText;
			_filter.Name = Translit.ToCyrylic(this.FilterText);
			_filter.Code = Translit.ToLatin(this.FilterText);
			ArrayList arrayList = new ArrayList();
			arrayList.Add(ObjectXmlSerializer.ToXml(_filter).InnerXml);
			return arrayList;
		}

		private void RefreshPlugin()
		{
			if (this._pluginForm != null)
			{
                // A host that implements IPluginForm but is not a PluginFormView makes this cast
                // throw InvalidCastException.
                PluginFormView v = (PluginFormView) this._pluginForm;
                v.RefreshForm(false);
			}
		}

        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                this.RefreshPlugin();
                // Marks Enter as handled so the text box does not process the key itself.
                e.SuppressKeyPress = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblFilter = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(7, 6);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(50, 13);
            this.lblFilter.TabIndex = 0;
            this.lblFilter.Text = "Фильтр:";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(63, 3);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(170, 20);
            this.txtFilter.TabIndex = 1;
            this.txtFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyDown);
            // 
            // MKB10FilterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lblFilter);
            this.Name = "MKB10FilterPanel";
            this.Size = new System.Drawing.Size(247, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
