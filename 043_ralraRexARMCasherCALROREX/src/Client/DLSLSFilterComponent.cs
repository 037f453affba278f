/*
 * A Windows Forms user control that acts as a search filter plugin with a single check box.
 * Initialize stores the host form and component description. Ticking or clearing the box asks the
 * host form to refresh, which only happens once Initialize has supplied a PluginFormView.
 * GetValues turns the control's state, including ShowAll, into one XML string for the filter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasher_CALROREX.Client
{
    /// <summary>
    /// Плагин на фильтры для поиска ТМЦ
    /// </summary>
    public class DLSLSFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Stays null until Initialize is called, and RefreshPlugin then does nothing.
        /// </summary>
        private IPluginForm _pluginForm;
        private MetaComponent _metaComponent;
        private IContainer components;
        private CheckBox chkShowAll;

        /// <summary>
        /// Конструктор
        /// </summary>
        public DLSLSFilterComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Показывать все записи
        /// </summary>
        [XmlProperty("SHOW_ALL")]
        public bool ShowAll
        {
            get
            {
                return chkShowAll.Checked;
            }
            set
            {
                // Assigning a value that differs from the current one raises CheckedChanged, so
                // setting this property also refreshes the host form; assigning the same value
                // does not.
                chkShowAll.Checked = value;
            }
        }

        /// <summary>
        /// Обновить значения компонента
        /// </summary>
        public void RefreshData()
        {
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="pluginForm">Форма плагина</param>
        /// <param name="metaComponent">Описание компонента плагина</param>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
        }

        /// <summary>
        /// Запрос на редактирование
        /// </summary>
        /// <param name="metaComponent">Редактируемый компонент</param>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// Дочерний контрол с которого необходимо снимать значения
        /// </summary>
        public Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Описание компонента плагина
        /// </summary>
        public MetaComponent MetaComponent
        {
            get
            {
                return _metaComponent;
            }
        }

        /// <summary>
        /// Получить значения фильтра из списка объектов
        /// </summary>
        /// <param name="metaFilter">Описание фильтра</param>
        /// <returns>Список значений фильтра</returns>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            ArrayList alFilterValues = new ArrayList();

            // ObjectXmlSerializer builds the XML from this control, and only the InnerXml text of
            // the result is kept.
            string strXML = ObjectXmlSerializer.ToXml(this).InnerXml;
            // The returned list always holds exactly one element, whatever metaFilter is passed.
            alFilterValues.Add(strXML);

            return alFilterValues;
        }

        /// <summary>
        /// Обработка выбора "Отображать все записи"
        /// </summary>
        private void chkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        /// <summary>
        /// Обновление плагина
        /// </summary>
        private void RefreshPlugin()
        {
            // A host that is not a PluginFormView, or no host at all before Initialize, makes the
            // refresh a silent no-op.
            PluginFormView pluginFormView = _pluginForm as PluginFormView;
            if (pluginFormView == null)
                return;

            pluginFormView.RefreshForm(false);
        }

        /// <summary>
        /// Использовать минимальный диапазон дат в фильтре
        /// </summary>
        public bool UseMinDate
        {
            // Always false, so this filter never asks for the minimum date range.
            get { return false; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The check box is created and its CheckedChanged handler wired here, so the constructor
        /// must run this before ShowAll is read or set.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkShowAll = new CheckBox();
            this.SuspendLayout();
            // 
            // chkShowAll
            // 
            this.chkShowAll.AutoSize = true;
            this.chkShowAll.CheckAlign = ContentAlignment.MiddleRight;
            this.chkShowAll.Location = new Point(3, 5);
            this.chkShowAll.Name = "chkShowAll";
            this.chkShowAll.Size = new Size(148, 17);
            this.chkShowAll.TabIndex = 0;
            this.chkShowAll.Text = "Отображать все записи";
            this.chkShowAll.UseVisualStyleBackColor = true;
            this.chkShowAll.CheckedChanged += new EventHandler(this.chkShowAll_CheckedChanged);
            // 
            // DLSLSFilterComponent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkShowAll);
            this.Name = "DLSLSFilterComponent";
            this.Size = new Size(157, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
