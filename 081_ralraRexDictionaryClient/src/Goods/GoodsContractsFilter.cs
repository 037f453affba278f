/*
 * A Windows Forms filter panel for a plugin form: the user types a goods name, and GetValues turns
 * it into one SQL condition string for the host's filter helper. Initialize stores the host form
 * and its metadata. On load, a preset Filter value is copied into the text box, and the host form
 * is asked to refresh through OnRefresh.
 */
namespace ralraRex.Dictionary.Client.Goods
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ralraRex.Controls.NewControls;
    using ralraRex.MetaData.Core;

    public class GoodsContractsFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private IContainer components;
        private ralraRexLabel lblFGName;
        private ralraRexTextEdit teFGName;
        private MetaComponent metaComponent;
        private IPluginForm pluginForm;
        /// <summary>
        /// Starts empty rather than null, so the load handler copies it into the text box unless a
        /// caller has set it to null.
        /// </summary>
        private string filter = string.Empty;

        public GoodsContractsFilter()
        {
            InitializeComponent();
        }


        /// <summary>
        /// инициализация
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.PluginForm = pluginForm;
            this.MetaComponent = metaComponent;
            // обновить данные
            RefreshData();
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
        }

        public Control Control
        {
            get
            {
                return this;
            }
        }

        public MetaComponent MetaComponent
        {
            get
            {
                return this.metaComponent;
            }
            set
            {
                this.metaComponent = value;
            }
        }

        public bool UseMinDate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Формирование условий в FilterHelper.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The list always holds exactly one entry, which is an empty string when no name is
            // typed, so callers can read the first element without checking.
            ArrayList values = new ArrayList();
            string conditions = string.Empty;

            // Наименование
            if (this.teFGName != null
                && !string.IsNullOrEmpty(this.teFGName.Text))
            {
                // Single quotes are doubled so the text stays inside the SQL literal, and percent
                // signs on both sides make it a substring match; typing bolt gives " AND G.[NAME]
                // LIKE '%bolt%' ". The leading AND lets it follow other conditions.
                conditions = string.Format(@" AND G.[NAME] LIKE '%{0}%' ", this.teFGName.Text.Replace("'", "''"));
            }

            values.Add(conditions);

            return values;
        }

        /// <summary>
        /// Форма плагина
        /// </summary>
        public IPluginForm PluginForm
        {
            get
            {
                return this.pluginForm;
            }
            set
            {
                this.pluginForm = value;
            }
        }

        #region public propertys

        /// <summary>
        /// значения фильтра с формы
        /// </summary>
        [Category("Misc"), Description("Значения фильтра"), Browsable(true)]
        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void GoodsContractsFilter_Load(object sender, EventArgs e)
        {
            if (Filter != null)
            {
                teFGName.Value = Filter;
                // Asks the host form to refresh once the preset name is in the box.
                OnRefresh();
            }
        }
        
        /// <summary>
        /// 刷新
        /// </summary>
        private void OnRefresh()
        {
            // Does nothing until Initialize has supplied a plugin form.
            if (this.PluginForm != null)
            {
                this.PluginForm.RefreshForm();
            }
        }

        #endregion
        
        protected override void Dispose(bool disposing)
        {
            // The owned components are released only on explicit disposal, not on the finalizer
            // path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFGName = new ralraRexLabel(this.components);
            this.teFGName = new ralraRexTextEdit(this.components);
            this.SuspendLayout();
            // 
            // lblFGName
            // 
            this.lblFGName.AutoSize = true;
            this.lblFGName.Location = new System.Drawing.Point(10, 8);
            this.lblFGName.Name = "lblFGName";
            this.lblFGName.Size = new System.Drawing.Size(86, 13);
            this.lblFGName.TabIndex = 1;
            this.lblFGName.Text = "Наименование:";
            // 
            // teFGName
            // 
            this.teFGName.BackColor = System.Drawing.SystemColors.Window;
            this.teFGName.DataMember = "NAME";
            this.teFGName.EnterMoveNextControl = true;
            this.teFGName.Location = new System.Drawing.Point(98, 6);
            this.teFGName.Name = "teFGName";
            this.teFGName.NumericOnly = false;
            this.teFGName.Size = new System.Drawing.Size(253, 20);
            this.teFGName.TabIndex = 2;
            this.teFGName.Value = "";
            //
            //GoodsContractsFilter
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.teFGName);
            this.Controls.Add(this.lblFGName);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "GoodsContractsFilter";
            this.Size = new System.Drawing.Size(364, 37);
            this.Load += new System.EventHandler(this.GoodsContractsFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
