/*
 * Dialog that edits one MetaTableEditor: the property grid edits the object's own settings and
 * ucListEdit1 edits its column list. InitializeForm must run before the form is shown, because it
 * creates or loads the object that every handler uses. Columns travel between
 * metaTableEditor.Columns and the list editor through converter: GetArrayList fills the editor and
 * FillList writes its rows back. The OK handler writes back and saves to AppManager.MetaStoreBl.
 * The Columns button builds candidate columns from the item type's properties and lets the user
 * pick them in SelectCheckedItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Core.MetaGe;
using System.Reflection;
using System.ComponentModel.Design;
using ralraRex.Designer;

namespace ralraRex.Designer
{
    public class TableEditorDesigner : Form
    {
        private EEditMode editMode;
        private MetaTableEditor metaTableEditor;
        private IContainer components;
        private UCListEdit ucListEdit1;
        /// <summary>
        /// Translates between the typed Columns collection and the ArrayList that UCListEdit works
        /// with.
        /// </summary>
        private Converter<MetaGeColumn> converter = new Converter<MetaGeColumn>();
        /// <summary>
        /// Column types handed to ucListEdit1 with each Initialize call; buttonColumn_Click creates
        /// only five of them itself.
        /// </summary>
        private Type[] types = {typeof(MetaGeColumnString),
                                       typeof(MetaGeColumnNumeric),
                                       typeof(MetaGeColumnDateTime),
                                       typeof(MetaGeColumnComboBox),
                                       typeof(MetaGeColumnSelectBox),
                                       typeof(MetaGeColumnPopup),
                                       typeof(MetaGeColumnBoolean),
                                       typeof(MetaGeColumnTime),
                                       typeof(MetaGeColumnMultiLineText),
                                       typeof(MetaGeColumnDateTime2),
                                       typeof(MetaGeColumnStringAutoComplete),
                                       typeof(MetaGeColumnDual),
                                       typeof(MetaGeColumnDualSearch),
                                       typeof(MetaGeColumnImage),
                                       typeof(MetaGeColumnNumeric2)
                                       };
        private UCButtonsPanel ucButtonsPanel;
        private TabPage tabMain;
        private PropertyGrid propertyMaster;
        private TabControl tabControl1;
        private Button buttonColumn;
        private TabPage tabPage1;
        private UCListEdit ucListEdit2;
        /// <summary>
        /// Null until InitializeForm has run.
        /// </summary>
        public MetaTableEditor EditValue
        {
            get
            {
                return this.metaTableEditor;
            }
        }
        public TableEditorDesigner()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// In Edit mode the stored object is edited directly. In Append mode it is loaded and then
        /// cloned, so saving writes a copy. Any other mode starts from a new empty MetaTableEditor
        /// and ignores metaId.
        /// </summary>
        public void InitializeForm(string metaId, EEditMode editMode)
        {
            this.editMode = editMode;
            this.metaTableEditor = new MetaTableEditor();
            if (editMode == EEditMode.Edit)
            {
                this.metaTableEditor = AppManager.MetaStoreBl.Load(metaId, typeof(MetaTableEditor)) as MetaTableEditor;
            }
            else if (editMode == EEditMode.Append)
            {
                this.metaTableEditor = AppManager.MetaStoreBl.Load(metaId, typeof(MetaTableEditor)) as MetaTableEditor;
                this.metaTableEditor = this.metaTableEditor.Clone() as MetaTableEditor;
            }
            // The grid writes into metaTableEditor at once, while column edits stay inside
            // ucListEdit1 until FillList copies them back.
            this.propertyMaster.SelectedObject = this.metaTableEditor;
            ArrayList list = this.converter.GetArrayList(this.metaTableEditor.Columns);
            this.ucListEdit1.Initialize(this.types, list);
        }
        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // Without this write-back, column edits made in the list editor would not be saved.
            this.converter.FillList(this.metaTableEditor.Columns, this.ucListEdit1.GetEditValue());
            AppManager.MetaStoreBl.Save(this.metaTableEditor);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonColumn_Click(object sender, EventArgs e)
        {
            ArrayList list = new ArrayList();
            // The instance is created only to read the public properties of its runtime type.
            object dbInstance = Utils.CreateInstance(this.metaTableEditor.ItemType.AssemblyName, this.metaTableEditor.ItemType.TypeName);
            PropertyInfo[] props = dbInstance.GetType().GetProperties();
            foreach (PropertyInfo p in props)
            {
                MetaGeColumn column = null;
                // Types are matched exactly. For example, an int? property has PropertyType
                // Nullable<int>, which is not typeof(int), so it gets no column and is only
                // logged.
                if (p.PropertyType == typeof(string))
                {
                    column = new MetaGeColumnString();
                }
                else if (p.PropertyType == typeof(long) || p.PropertyType == typeof(int) || p.PropertyType == typeof(decimal))
                {
                    column = new MetaGeColumnNumeric();
                }
                else if (p.PropertyType == typeof(DateTime))
                {
                    column = new MetaGeColumnDateTime();
                }
                else if (p.PropertyType == typeof(bool))
                {
                    column = new MetaGeColumnBoolean();
                }
                else if (p.PropertyType == typeof(TimeSpan))
                {
                    column = new MetaGeColumnTime();
                }
                if (column != null)
                {
                    // The caption starts as the property name and is replaced by the first
                    // DisplayNameAttribute found, including inherited ones.
                    column.PropertyName = p.Name;
                    column.Caption = p.Name;
                    object[] attributes = p.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                    if (attributes != null && attributes.Length > 0)
                    {
                        DisplayNameAttribute attr1 = (DisplayNameAttribute)attributes[0];
                        column.Caption = attr1.DisplayName;
                    }
                    list.Add(column);
                }
                else
                {
                    Logger.Info(string.Format("Не найден тип {0} для отображения колонки", p.PropertyType));
                }
            }
            SelectCheckedItems frm = new SelectCheckedItems();
            // Pending list edits are copied into Columns first, so oldList shows what the user
            // sees. Otherwise the reinitialisation below would discard them.
            this.converter.FillList(this.metaTableEditor.Columns, this.ucListEdit1.GetEditValue());
            ArrayList oldList = this.converter.GetArrayList(this.metaTableEditor.Columns);
            frm.InitForm(list, oldList);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // DeletedItems and NewItems come from the selection dialog; any item that is not a
                // MetaGeColumn is ignored.
                foreach (var item in frm.DeletedItems())
                {
                    MetaGeColumn column = item as MetaGeColumn;
                    if (column != null)
                    {
                        this.metaTableEditor.Columns.Remove(column);
                    }
                }
                foreach (var item in frm.NewItems())
                {
                    MetaGeColumn column = item as MetaGeColumn;
                    if (column != null)
                    {
                        this.metaTableEditor.Columns.Add(column);
                    }
                }
                // The list editor is rebuilt from the updated Columns so that it shows the
                // removals and additions.
                ArrayList newList = this.converter.GetArrayList(this.metaTableEditor.Columns);
                this.ucListEdit1.Initialize(this.types, newList);
                this.ucListEdit1.RefreshForm();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.ucListEdit1 = new ralraRex.MetaData.Core.UCListEdit();
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.propertyMaster = new System.Windows.Forms.PropertyGrid();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ucListEdit2 = new ralraRex.MetaData.Core.UCListEdit();
            this.buttonColumn = new System.Windows.Forms.Button();
            this.tabMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucListEdit1
            // 
            this.ucListEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucListEdit1.Location = new System.Drawing.Point(2, 231);
            this.ucListEdit1.Name = "ucListEdit1";
            this.ucListEdit1.Size = new System.Drawing.Size(881, 295);
            this.ucListEdit1.TabIndex = 1;
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucButtonsPanel.Location = new System.Drawing.Point(0, 531);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(884, 30);
            this.ucButtonsPanel.TabIndex = 2;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.propertyMaster);
            this.tabMain.Location = new System.Drawing.Point(4, 22);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.tabMain.Size = new System.Drawing.Size(873, 197);
            this.tabMain.TabIndex = 1;
            this.tabMain.Text = "Основные настройки";
            this.tabMain.UseVisualStyleBackColor = true;
            // 
            // propertyMaster
            // 
            this.propertyMaster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyMaster.Location = new System.Drawing.Point(4, 3);
            this.propertyMaster.Name = "propertyMaster";
            this.propertyMaster.Size = new System.Drawing.Size(865, 191);
            this.propertyMaster.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabMain);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(2, 2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(881, 223);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ucListEdit2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(873, 197);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Действия";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ucListEdit2
            // 
            this.ucListEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucListEdit2.Location = new System.Drawing.Point(3, 3);
            this.ucListEdit2.Name = "ucListEdit2";
            this.ucListEdit2.Size = new System.Drawing.Size(725, 181);
            this.ucListEdit2.TabIndex = 2;
            // 
            // buttonColumn
            // 
            this.buttonColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonColumn.Location = new System.Drawing.Point(657, 534);
            this.buttonColumn.Name = "buttonColumn";
            this.buttonColumn.Size = new System.Drawing.Size(72, 24);
            this.buttonColumn.TabIndex = 3;
            this.buttonColumn.Text = "&Колонки";
            this.buttonColumn.Click += new System.EventHandler(this.buttonColumn_Click);
            // 
            // TableEditorDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.buttonColumn);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ucListEdit1);
            this.Controls.Add(this.ucButtonsPanel);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "TableEditorDesigner";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки таблицы редактирования";
            this.tabMain.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
