/*
 * Stores a query text as mapper settings and provides a form that edits the text and previews the
 * fields the query returns. The mapper reads and writes QUERY_TEXT as a child node of an XML
 * settings root. The form copies the text between the selectFile control and the mapper in
 * Object2Control and Control2Object. LoadData runs the accessor from a ProgressDialog's DoWork
 * handler to get the field names and the first row, then appends each non-null first-row value to
 * its field name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using ralraRex.GoodsDefect.BaseClasses;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.GoodsDefect.Client
{
    #region Mapper

    public class GoodsDefectMSSQLDataMapper : DataMapper
    {
        string query_text;
        public string QUERY_TEXT
        {
            get { return this.query_text; }
            set { this.query_text = value; }
        }

        /// <summary>
        /// Each mapper is handed a new settings form instance through the base constructor.
        /// </summary>
        public GoodsDefectMSSQLDataMapper(ObjectLoader loader)
            : base(loader, new GoodsDefectMSSQLDataMapperForm())
        {
        }

        public override void LoadSettings(XmlNode root)
        {
            this.QUERY_TEXT = ralraRex.MetaData.Core.Utils.GetString(root, "QUERY_TEXT");
        }

        public override void SaveSettings(XmlNode root)
        {
            ralraRex.MetaData.Core.Utils.AddNode(root, "QUERY_TEXT", this.QUERY_TEXT);
        }
    }

    #endregion

    #region View

    public class GoodsDefectMSSQLDataMapperForm : GoodsDefectBaseDataMapperForm, IGoodsDefectDataMapperFormMethods
    {
        private System.ComponentModel.IContainer components;
        private ucSelectFile selectFile;
        private System.Windows.Forms.Label label1;

        public GoodsDefectMSSQLDataMapperForm()
        {
            InitializeComponent();
        }

        #region IGoodsDefectDataMapperFormMethods

        /// <summary>
        /// The list is cleared first, so if the worker reports an error the caller keeps an empty
        /// list. On success the list is replaced by the one the accessor returned, and each name
        /// gets its first-row value appended; for example, field Name with value Box becomes
        /// "Name,Box".
        /// </summary>
        public void LoadData(ref List<string> dataFields)
        {
            dataFields.Clear();

            GoodsDefectMSSQLDataMapper m = (GoodsDefectMSSQLDataMapper)this.Mapper;
            GoodsDefectMSSQLMapperLoader l = (GoodsDefectMSSQLMapperLoader)m.Loader;

            object row;
            using (ProgressDialog pd = new ProgressDialog())
            {
                pd.DoWork += new DoWorkEventHandler(LoadFieldsAndGetRow);
                // The query text is appended to the loader's connection string as a Query segment,
                // so the connection string X becomes "X;Query=<query text>".
                String param = String.Format("{0};Query={1}", l.ConnectionString, selectFile.Text);
                // Slots 0 and 1 carry the mapper and the connection parameter. LoadFieldsAndGetRow
                // fills slots 2 and 3, and they are read back from pd.Parameters after the dialog
                // closes.
                object[] parameters = new object[4];
                parameters[0] = m;
                parameters[1] = param;
                pd.Init(String.Format("Загрузка данных из {0}...", l.ConnectionString), false, parameters);
                pd.ShowDialog();
                if (pd.Error != null) return;                

                dataFields = (List<string>)((object[])pd.Parameters)[2];
                row = ((object[])pd.Parameters)[3];
            }

            for (int i = 0; i < dataFields.Count; i++)
            {
                object val = m.Loader.Accessor.GetValue(row, dataFields[i]);
                if (val != null)
                {
                    dataFields[i] = String.Format("{0},{1}", dataFields[i], val.ToString());
                }
            }   
        }

        /// <summary>
        /// Fills the result slots of the argument array in place: first the field list for the
        /// parameter string, then row 0.
        /// </summary>
        private void LoadFieldsAndGetRow(object sender, DoWorkEventArgs e)
        {
            object[] p = (object[])e.Argument;
            GoodsDefectMSSQLDataMapper m = (GoodsDefectMSSQLDataMapper)p[0];
            string param = (string)p[1];
            p[2] = m.Loader.Accessor.GetFields(param);
            p[3] = m.Loader.Accessor.GetRow(0);
        }

        public override void Object2Control()
        {
            GoodsDefectMSSQLDataMapper m = (GoodsDefectMSSQLDataMapper)this.Mapper;
            // The handler is detached while the text is assigned, so the assignment cannot
            // re-enter selectFile_ValueChanged and loop through Control2Object and Object2Control.
            selectFile.ValueChanged -= new EventHandler(selectFile_ValueChanged);
            selectFile.Text = m.QUERY_TEXT;
            selectFile.ValueChanged += new EventHandler(selectFile_ValueChanged);
            base.Object2Control();
        }

        public override void Control2Object()
        {
            GoodsDefectMSSQLDataMapper m = (GoodsDefectMSSQLDataMapper)this.Mapper;
            m.QUERY_TEXT = selectFile.Text;
            base.Control2Object();
        }

        /// <summary>
        /// Each edit is pushed into the mapper first and then read back into the form.
        /// </summary>
        private void selectFile_ValueChanged(object sender, EventArgs e)
        {
            this.Control2Object();
            this.Object2Control();
        }

        /// <summary>
        /// Opens the query editor on the current text. The text is replaced only when the editor
        /// returns OK.
        /// </summary>
        private void selectFile_SelectFile(object sender, EventArgs e)
        {
            using (QueryEditForm form = new QueryEditForm())
            {
                form.Init(selectFile.Text);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    selectFile.Text = form.Query;
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.selectFile = new ucSelectFile();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 32);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 166);
            // 
            // selectFile
            // 
            this.selectFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.selectFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.selectFile.FileMask = "Все файлы (*.*)|*.*";
            this.selectFile.Location = new System.Drawing.Point(103, 6);
            this.selectFile.Name = "selectFile";
            this.selectFile.Size = new System.Drawing.Size(530, 20);
            this.selectFile.TabIndex = 13;
            this.selectFile.SelectFile += new System.EventHandler(this.selectFile_SelectFile);
            this.selectFile.ValueChanged += new System.EventHandler(this.selectFile_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Текст запроса:";
            // 
            // GoodsDefectMSSQLDataMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(641, 203);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.selectFile);
            this.Name = "GoodsDefectMSSQLDataMapperForm";
            this.Controls.SetChildIndex(this.selectFile, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #endregion
}
