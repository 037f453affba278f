/*
 * A name quick filter for a plugin list. Initialize stores the host plugin form. Pressing Enter in
 * the box, clicking the refresh button or calling SetText asks that form to refresh. GetValues
 * supplies the trimmed text as the filter's only value.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Быстрый фильтр журнала услуг: набранный текст - значение параметра фильтра списка
    /// (поиск по наименованию); Enter или кнопка обновляют список.
    /// </summary>
    public class ucServiceFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private Label labelName;
        private TextBox textName;
        private Button buttonRefresh;
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public ucServiceFilter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Установить текст в текстовое поле быстрого фильтра и обновить список.
        /// </summary>
        public void SetText(string text)
        {
            // Null becomes an empty string, so the Trim in GetValues always has a string to work
            // on.
            textName.Text = text ?? string.Empty;
            OnRefresh();
        }

        #region IPluginComponent Members

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
        }

        #endregion

        #region IDataSourceFilterValues Members

        /// <summary>
        /// Одно значение - набранный текст (пустая строка - без отбора).
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The same single value is returned whatever metaFilter is passed. For example, "
            // aspirin " gives "aspirin".
            return new ArrayList { textName.Text.Trim() };
        }

        #endregion

        private void OnRefresh()
        {
            // Before Initialize, pluginForm is null, so a refresh is skipped.
            if (pluginForm != null)
                pluginForm.RefreshForm();
        }

        /// <summary>
        /// Enter in the text box sets SuppressKeyPress, so the key is not passed on to the box. It
        /// then refreshes the same way as the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.textName = new TextBox();
            this.buttonRefresh = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(3, 7);
            this.labelName.Name = "labelName";
            this.labelName.Text = "Наименование:";
            // 
            // textName
            // 
            this.textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textName.Location = new System.Drawing.Point(95, 4);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(300, 20);
            this.textName.TabIndex = 0;
            this.textName.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    OnRefresh();
                }
            };
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonRefresh.Location = new System.Drawing.Point(401, 2);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(80, 23);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Обновить";
            this.buttonRefresh.Click += (sender, e) => OnRefresh();
            // 
            // ucServiceFilter
            // 
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.buttonRefresh);
            this.Name = "ucServiceFilter";
            this.Size = new System.Drawing.Size(484, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
