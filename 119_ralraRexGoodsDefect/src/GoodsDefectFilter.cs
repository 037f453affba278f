/*
 * A WinForms filter bar for goods-defect records that builds a SQL WHERE fragment from name,
 * series and a letter-date period, and also supplies the current user's XML_DATA settings from
 * META_USER. The constructor sets the period to the start of the current month through now. It
 * then reads the settings once over a connection that it keeps as a field. GetValues reads them
 * again on every call, then returns the fragment, a 0/1 flag and the XML string in that fixed
 * order. The XMLstr setter keeps only XML that parses, and otherwise stores a built-in default
 * document, so callers always get loadable XML. Initialize must run before the handlers, since
 * they call into the stored form.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;


using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Controls;
using System.Data.SqlClient;
using System.Xml;

namespace ralraRex.GoodsDefect
{
    /// <summary>
    /// Заполняет все Фильтры между Формами
    /// </summary>
    public class GoodsDefectFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Stays false until form Load or RefreshData; until then checkStore_CheckedChanged does
        /// not refresh the form.
        /// </summary>
        private bool controlLoaded = false;
        private PluginFormView form;
        private MetaComponent metaComponent;
        private string registryKey = "GoodsDefectFilter@checkAllGoods";
        private string m_XMLstr;
        
        public string XMLstr
        {
            get
            {
                return this.m_XMLstr;
            }
            set
            {
                // A null XmlResolver stops external resources such as DTDs from being fetched
                // while the string is parsed.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.LoadXml(value);
                    doc.SelectNodes(doc.DocumentElement.Name + "/DEFECT_SETTINGS");
                    this.m_XMLstr = value;
                }
                catch (Exception)
                {
                    // Used whenever parsing fails, including when the column is NULL:
                    // DBNull.ToString() gives an empty string, LoadXml throws, and this fixed
                    // document is stored instead.
                    string XMLtext = "<XML><DEFECT_SETTINGS><IS_ACTIVE>1</IS_ACTIVE>"
                    + "<SETTINGS><ID_STORE></ID_STORE><LENGTH_DRUGTXT>4</LENGTH_DRUGTXT>"
                    + "<LENGTH_SERIES>4</LENGTH_SERIES><DATA_SERVICEABLE>Нет</DATA_SERVICEABLE>"
                    + "<CHECKREMAINS>Нет</CHECKREMAINS></SETTINGS></DEFECT_SETTINGS></XML>";
                    this.m_XMLstr = XMLtext;
                }
             }
        }

        /// <summary>
        /// The constructor and GetValues share this connection and the command; each use opens it
        /// and closes it again.
        /// </summary>
        private SqlConnection m_cn;
        private SqlCommand m_SqlGetXML_DATA;
        private DataService_BL m_dataService = new DataService_BL();

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public GoodsDefectFilter()
        {
            InitializeComponent();
            this.ucPeriod.DateTo = DateTime.Now;
            // Moves back to day 1 of the month: on the 17th, AddDays(1-17) subtracts 16 days and
            // keeps the time of day.
            this.ucPeriod.DateFrom = this.ucPeriod.DateTo.AddDays(1-this.ucPeriod.DateTo.Day);
            m_cn = new SqlConnection(m_dataService.ConnectionString);
            // The user GUID is bound once, here, so every later execution reads the row of the
            // user who was current at construction.
            m_SqlGetXML_DATA = new SqlCommand("Select XML_DATA From META_USER where ID_USER = @ID_USER", m_cn);
            m_SqlGetXML_DATA.Parameters.AddWithValue("@ID_USER", SecurityContextEx.USER_GUID);
            // Creating the control therefore needs a reachable database and a META_USER row for
            // the user.
            m_cn.Open();
            this.XMLstr = m_SqlGetXML_DATA.ExecuteScalar().ToString();
            m_cn.Close();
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
            this.form = pluginForm as PluginFormView;

            // Восстановление сохраненного фильтра
            Utils.RegistryLoad(registryKey, null);
            form.Load += new System.EventHandler(this.form_Load);
            this.ucPeriod.CheckMinDate(pluginForm.MetaPlugin.Mnemocode);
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

            string whereClause = "1 = 1";
            if (!string.IsNullOrEmpty(textName.Text))
            {
                string records = this.textName.Text;
                // Single quotes are doubled so the value cannot close the SQL literal early; for
                // example ab'c becomes ab''c.
                if (records.Contains(@"'"))
                {
                    records = records.Replace(@"'", @"''");
                }
                whereClause = whereClause + string.Format(" AND DRUG_TXT LIKE '{0}'", Utils.LikeFilter(ELikeTextOption.RightLeft, records));
            }

            if (!string.IsNullOrEmpty(textSeries.Text))
            {
                string records = this.textSeries.Text;
                if (records.Contains(@"'"))
                {
                    records = records.Replace(@"'", @"''");
                }
                whereClause = whereClause + string.Format(" AND SERIES_NR LIKE '{0}'", Utils.LikeFilter(ELikeTextOption.RightLeft, records));
            }

            #region ADDED Даты писем
            // Dates outside the SQL Server datetime range, such as DateTime.MinValue, add no term;
            // rows whose LETTER_DATE is NULL pass both bounds.
            if (ucPeriod.DateFrom > SqlDateTime.MinValue.Value && ucPeriod.DateFrom < SqlDateTime.MaxValue.Value)
            {
                // Formats the date as 'yyyy-MM-ddT00:00:00.000', so the lower bound is the start
                // of that day.
                whereClause = whereClause + " AND (LETTER_DATE IS NULL OR LETTER_DATE >= " + String.Format("'{0:yyyy-MM-dd}T00:00:00.000'", ucPeriod.DateFrom) + ")";
            }
            if (ucPeriod.DateTo > SqlDateTime.MinValue.Value && ucPeriod.DateTo < SqlDateTime.MaxValue.Value)
            {
                // .997 is the last value SQL Server datetime can hold within a day; .999 would
                // round up to midnight of the next day.
                whereClause = whereClause + " AND (LETTER_DATE IS NULL OR LETTER_DATE <= " + String.Format("'{0:yyyy-MM-dd}T23:59:59.997'", ucPeriod.DateTo) + ")";
            }
            #endregion
            // The settings are re-read on each call, so edits saved elsewhere are seen on the next
            // refresh; finally closes the connection even if the query throws.
            m_cn.Open();
            try
            {
                this.XMLstr = m_SqlGetXML_DATA.ExecuteScalar().ToString();
            }
            finally
            {
                m_cn.Close();
            }

            // Consumers read the list by position: index 0 is the WHERE fragment, index 1 is 1 or
            // 0 for checkStore, and index 2 is the settings XML.
            list.Add(whereClause);
            list.Add(checkStore.Checked ? 1 : 0);
            list.Add(this.XMLstr);
            return list;
        }

        /// <summary>
        /// Обработчик KeyDown на TextBox
        /// </summary>
        private void textSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Down focuses grid 0 here, not grid 1 as in the journal filter.
            if (e.KeyCode == Keys.Return)
                form.RefreshForm();
            else if (e.KeyCode == Keys.Down)
                form.Grid(0).Activate();
        }

  

        private void checkStore_CheckedChanged(object sender, EventArgs e)
        {
            if (controlLoaded)
            {
                form.RefreshForm();
            }
        }

        private void ucPeriod_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
                form.RefreshForm();
        }

        private void ucPeriod_ValueChanged(object sender, EventArgs e)
        {
            // ValueChanged can fire before Initialize has stored the form, for example when the
            // constructor sets DateTo and DateFrom, so a null form is skipped.
            if (form != null)
                form.RefreshForm();
        }

        /// <summary>
        /// Returns true; Initialize passes the plugin's Mnemocode to ucPeriod.CheckMinDate.
        /// </summary>
        public bool UseMinDate
        {
            get { return true; }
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.textSeries = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkStore = new System.Windows.Forms.CheckBox();
            this.ucPeriod = new ralraRex.MetaData.Controls.UCSmartPeriod();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(288, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(377, 2);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(201, 20);
            this.textName.TabIndex = 0;
            this.textName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyDown);
            // 
            // textSeries
            // 
            this.textSeries.Location = new System.Drawing.Point(633, 2);
            this.textSeries.Name = "textSeries";
            this.textSeries.Size = new System.Drawing.Size(133, 20);
            this.textSeries.TabIndex = 2;
            this.textSeries.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textSearch_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(589, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Серия";
            // 
            // checkStore
            // 
            this.checkStore.AutoSize = true;
            this.checkStore.Enabled = false;
            this.checkStore.Location = new System.Drawing.Point(774, 4);
            this.checkStore.Name = "checkStore";
            this.checkStore.Size = new System.Drawing.Size(198, 17);
            this.checkStore.TabIndex = 3;
            this.checkStore.Text = "Учитывать правила соответствия";
            this.checkStore.UseVisualStyleBackColor = true;
            this.checkStore.Visible = false;
            this.checkStore.CheckedChanged += new System.EventHandler(this.checkStore_CheckedChanged);
            // 
            // ucPeriod
            // 
            this.ucPeriod.Location = new System.Drawing.Point(58, 2);
            this.ucPeriod.Name = "ucPeriod";
            this.ucPeriod.Size = new System.Drawing.Size(222, 21);
            this.ucPeriod.TabIndex = 4;
            this.ucPeriod.ValueChanged += new System.EventHandler(this.ucPeriod_ValueChanged);
            this.ucPeriod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucPeriod_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Период:";
            // 
            // GoodsDefectFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkStore);
            this.Controls.Add(this.textSeries);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucPeriod);
            this.Name = "GoodsDefectFilter";
            this.Size = new System.Drawing.Size(976, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private Label label1;
        private TextBox textName;
        private TextBox textSeries;
        private Label label2;
        private CheckBox checkStore;
        private UCSmartPeriod ucPeriod;
        private Label label3;
    }
}
