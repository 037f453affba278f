/*
 * A WinForms filter bar that turns its name, series and factory text boxes and a checkbox into one
 * SQL WHERE fragment, which the host plugin form reads through GetValues. Initialize must run
 * first: it stores the PluginFormView that every key and checkbox handler uses to ask the host to
 * refresh. Pressing Enter in any text box, or toggling the series checkbox, triggers that refresh,
 * and the Down arrow moves focus into the form's grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;


using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Controls;

namespace ralraRex.GoodsDefect
{
    /// <summary>
    /// Заполняет все Фильтры между Формами
    /// </summary>
    public class DefectJournalFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Starts true and is set true again by RefreshData and form_Load;
        /// checkStore_CheckedChanged asks for a refresh only while it is true.
        /// </summary>
        private bool controlLoaded = true;
        private PluginFormView form;
        private MetaComponent metaComponent;
        private string registryKey = "DefectJournalFilter";

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public DefectJournalFilter()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Обновление данных
        /// </summary>
        public void RefreshData()
        {
            controlLoaded = true;
        }

        /// <summary>
        /// Установка строки поиска из другой Формы
        /// </summary>
        public string TextSearch
        {
            set
            {
                textName.Text = value;
            }
        }

        /// <summary>
        /// Есть инициализация компонента плагина
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.metaComponent = metaComponent;
            // The 'as' cast yields null when pluginForm is not a PluginFormView, and the Load
            // subscription below then throws a NullReferenceException.
            this.form = pluginForm as PluginFormView;

            // Восстановление сохраненного фильтра
            Utils.RegistryLoad(registryKey, null);
            form.Load += new System.EventHandler(this.form_Load);
        }

        private void form_Load(object sender, EventArgs e)
        {
            controlLoaded = true;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// Ссылка на контрол
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Ссылка на компонент
        /// </summary>
        public MetaComponent MetaComponent
        {
            get { return this.metaComponent; }
        }

        /// <summary>
        /// Выдает строку WHERE для получения необходимых записей справочника.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            ArrayList list = new ArrayList();
            Utils.LikeFilter(ELikeTextOption.LeftAndRight, textName.Text);

            // The always-true seed lets each filled field append its own " AND ..." term; with all
            // three boxes empty the fragment stays "1 = 1" and matches every row.
            string whereClause = "1 = 1";
            if (!string.IsNullOrEmpty(textName.Text))
            {
                // Quotes are doubled so that the text stays inside the SQL string literal, for
                // example O'Neil becomes O''Neil; the aliases g, s and p must exist in the query
                // that receives this fragment.
                whereClause = whereClause + string.Format(" AND g.NAME LIKE '{0}'", Utils.LikeFilter(ELikeTextOption.RightLeft, textName.Text.Replace("'", "''")));
            }
            if (!string.IsNullOrEmpty(textSeries.Text))
            {
                string filter = string.Format(" AND s.SERIES_NUMBER LIKE '{0}'", Utils.LikeFilter(ELikeTextOption.RightLeft, textSeries.Text.Replace("'", "''")));
                // When the checkbox is ticked, the plain series term built above is replaced by
                // one built from the text after the first dash, with a different LikeFilter
                // option.
                if (chkSNSymbol.Checked)
                {
                    string tmp = textSeries.Text;
                    // Keeps everything after the first '-': "AB-123" gives IndexOf 2 and
                    // Substring(3, 6-2-1=3) = "123"; "A-B-1" gives "B-1"; text without a dash
                    // gives IndexOf -1 and Substring(0, length), so the whole text is kept.
                    tmp = tmp.Substring(tmp.IndexOf("-") + 1, tmp.Length - tmp.IndexOf("-") - 1);
                    filter = string.Format(" AND s.SERIES_NUMBER LIKE '{0}'", Utils.LikeFilter(ELikeTextOption.LeftAndRight, tmp.Replace("'", "''")));
                }
                whereClause = whereClause + filter;
            }
            if (!string.IsNullOrEmpty(textFactory.Text))
            {
                whereClause = whereClause + string.Format(" AND p.NAME LIKE '{0}'", Utils.LikeFilter(ELikeTextOption.RightLeft, textFactory.Text.Replace("'", "''")));
            }

            // The returned list has exactly one element, the WHERE fragment.
            list.Add(whereClause);

            return list;
        }

        /// <summary>
        /// Обработчик KeyDown на TextBox
        /// </summary>
        private void textSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter re-runs the form's query, and Down focuses the grid at index 1 of the host
            // form.
            if (e.KeyCode == Keys.Return)
                form.RefreshForm();
            else if (e.KeyCode == Keys.Down)
                form.Grid(1).Activate();
        }

        private void checkStore_CheckedChanged(object sender, EventArgs e)
        {
            if (controlLoaded)
            {
                form.RefreshForm();
            }
        }

        private void chkSNSymbol_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike checkStore_CheckedChanged, this refresh is not gated by controlLoaded.
            form.RefreshForm();
        }

        /// <summary>
        /// Returns false, since this filter has no date period.
        /// </summary>
        public bool UseMinDate
        {
            get { return false; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textSeries = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textFactory = new System.Windows.Forms.TextBox();
            this.chkSNSymbol = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textSeries
            // 
            this.textSeries.Location = new System.Drawing.Point(343, 5);
            this.textSeries.Name = "textSeries";
            this.textSeries.Size = new System.Drawing.Size(133, 20);
            this.textSeries.TabIndex = 6;
            this.textSeries.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(299, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Серия";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(92, 5);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(201, 20);
            this.textName.TabIndex = 3;
            this.textName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Наименование";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(485, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Завод";
            // 
            // textFactory
            // 
            this.textFactory.Location = new System.Drawing.Point(529, 5);
            this.textFactory.Name = "textFactory";
            this.textFactory.Size = new System.Drawing.Size(100, 20);
            this.textFactory.TabIndex = 8;
            this.textFactory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyDown);
            // 
            // chkSNSymbol
            // 
            this.chkSNSymbol.AutoSize = true;
            this.chkSNSymbol.Location = new System.Drawing.Point(652, 7);
            this.chkSNSymbol.Name = "chkSNSymbol";
            this.chkSNSymbol.Size = new System.Drawing.Size(171, 17);
            this.chkSNSymbol.TabIndex = 9;
            this.chkSNSymbol.Text = "Отбросить символы в серии";
            this.chkSNSymbol.UseVisualStyleBackColor = true;
            this.chkSNSymbol.CheckedChanged += new System.EventHandler(this.chkSNSymbol_CheckedChanged);
            // 
            // DefectJournalFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSNSymbol);
            this.Controls.Add(this.textFactory);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textSeries);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label1);
            this.Name = "DefectJournalFilter";
            this.Size = new System.Drawing.Size(923, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private TextBox textSeries;
        private Label label2;
        private TextBox textName;
        private Label label1;
        private Label label3;
        private TextBox textFactory;
        private CheckBox chkSNSymbol;

    }
}
