/*
 * Shows the field list of one replicated table in a grid, lets the user edit it, and reconciles it
 * with the live column list read from SQL Server. InitForm must run first: it stores the table
 * item and connection string, builds the fixed set of columns and binds the grid to the item's
 * field list. Every other method then changes that list in place and calls RefreshGrid. The table
 * name comes from whoever subscribes to TableNameEventHandler, and RefreshFields and AddRow throw
 * if nobody has. Toolbar buttons, the Space key and the Delete key drive bulk flag changes, adding
 * expression rows and deleting rows.
 */
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ReplicationLib
{
    public class UCTableFields : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The table being edited. Its TableFields list is the grid's data source and every toolbar
        /// action changes it in place. It is null until InitForm runs, so those actions fail before
        /// then.
        /// </summary>
        RepTable editItem;
        /// <summary>
        /// Passed to SqlServer by RefreshFields to read the live column list. Only InitForm sets
        /// it.
        /// </summary>
        string connectionString;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripCheckAll;
        private ToolStripButton toolStripUncheckAll;
        private DataGridView dataGrid;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStripButton buttonRefresh;
        private ToolStripButton buttonDelete;
        private ToolStripButton buttonAdd;

        #region Events

        /// <summary>
        /// Backing delegate for TableNameEventHandler, invoked with no arguments to get the table
        /// name. With several subscribers, the caller gets the last one's return value.
        /// </summary>
        private StringValueDelegate tableNameHandler;
        public event StringValueDelegate TableNameEventHandler
        {
            add
            {
                // Lock-free add: combine onto a snapshot and publish the result only if the field
                // still holds that snapshot. If another thread swapped in a new list in the
                // meantime, CompareExchange returns it and the loop retries with it, so no
                // subscriber is lost.
                StringValueDelegate current = tableNameHandler;
                StringValueDelegate handler;
                do
                {
                    handler = current;
                    StringValueDelegate newHandler = (StringValueDelegate)Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref tableNameHandler, newHandler, handler);
                }
                while (current != handler);
            }
            remove
            {
                // Same retry loop as add, but with Delegate.Remove. Removing a handler that is not
                // subscribed leaves the list as it was.
                StringValueDelegate current = tableNameHandler;
                StringValueDelegate handler;
                do
                {
                    handler = current;
                    StringValueDelegate newHandler = (StringValueDelegate)Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange(ref tableNameHandler, newHandler, handler);
                }
                while (current != handler);
            }
        }

        #endregion Events

        public UCTableFields()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// The grid is bound to a List, which raises no change events of its own. Every method that
        /// edits TableFields therefore calls this afterwards so the grid shows the change.
        /// </summary>
        void RefreshGrid()
        {
            UtilsEx.BindingContextRefresh(this.dataGrid, this.dataGrid.DataSource);
        }

        /// <summary>
        /// Must run before any other action. It may be called again, because Columns.Clear removes
        /// the earlier columns before the same set is added.
        /// </summary>
        public void InitForm(RepTable editItem, string connectionString)
        {
            this.editItem = editItem;
            this.connectionString = connectionString;

            // The font goes on the grid's header style, so it applies to every column added below.
            DataGridViewCellStyle cs = this.dataGrid.ColumnHeadersDefaultCellStyle; cs.Font = new System.Drawing.Font("Tahoma", 8.0F, System.Drawing.FontStyle.Bold);

            this.dataGrid.Columns.Clear();
            // Without this, binding would add a column for every public property of RepTableField.
            // Scale, for example, gets no column here, so it cannot be edited in the grid.
            this.dataGrid.AutoGenerateColumns = false;
            this.dataGrid.AutoSize = true;
            this.dataGrid.AllowUserToAddRows = true;
            this.dataGrid.AllowUserToResizeRows = false;
            this.dataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            DataGridViewCell textCell = new DataGridViewTextBoxCell();
            textCell.ValueType = typeof(string);

            DataGridViewColumn textColumnName = new DataGridViewColumn(textCell);
            textColumnName.ReadOnly = false;
            textColumnName.HeaderText = "Поле таблицы";
            textColumnName.DataPropertyName = "Name";
            textColumnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Widths are percentages of the grid's width at the moment InitForm runs, and they do
            // not follow later resizing. At the designer width of 374, this gives 374 * 25 / 100 =
            // 93 pixels by integer division. The percentages below add up to 94.
            textColumnName.Width = dataGrid.Width * 25 / 100;
            this.dataGrid.Columns.Add(textColumnName);

            DataGridViewColumn textColumnType = new DataGridViewColumn(textCell);
            textColumnType.ReadOnly = false;
            textColumnType.HeaderText = "Тип";
            textColumnType.DataPropertyName = "Type";
            textColumnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            textColumnType.Width = dataGrid.Width * 8 / 100;
            this.dataGrid.Columns.Add(textColumnType);

            DataGridViewColumn textColumnLength = new DataGridViewColumn(textCell);
            textColumnLength.ReadOnly = false;
            textColumnLength.HeaderText = "Ширина";
            textColumnLength.DataPropertyName = "Length";
            textColumnLength.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            textColumnLength.Width = dataGrid.Width * 6 / 100;
            this.dataGrid.Columns.Add(textColumnLength);

            DataGridViewCell checkCell = new DataGridViewCheckBoxCell();
            checkCell.ValueType = typeof(bool);

            DataGridViewColumn checkColumnNullable = new DataGridViewColumn(checkCell);
            checkColumnNullable.ReadOnly = false;
            checkColumnNullable.HeaderText = "NULL";
            checkColumnNullable.DataPropertyName = "AllowNull";
            textColumnLength.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            checkColumnNullable.Width = dataGrid.Width * 6 / 100;
            this.dataGrid.Columns.Add(checkColumnNullable);

            DataGridViewColumn textColumnExpression = new DataGridViewColumn(textCell);
            textColumnExpression.ReadOnly = false;
            textColumnExpression.HeaderText = "Текст выражения";
            textColumnExpression.DataPropertyName = "ExpressionText";
            textColumnExpression.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            textColumnExpression.Width = dataGrid.Width * 25 / 100;
            this.dataGrid.Columns.Add(textColumnExpression);

            DataGridViewColumn checkColumnCustom = new DataGridViewColumn(checkCell);
            // Read-only, so the expression flag cannot be toggled in the grid. AddRow is where it
            // gets set to true.
            checkColumnCustom.ReadOnly = true;
            checkColumnCustom.HeaderText = "Выражение";
            checkColumnCustom.DataPropertyName = "Custom";
            checkColumnCustom.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            checkColumnCustom.Width = dataGrid.Width * 8 / 100;
            this.dataGrid.Columns.Add(checkColumnCustom);

            DataGridViewColumn checkColumnExport = new DataGridViewColumn(checkCell);
            checkColumnExport.ReadOnly = false;
            checkColumnExport.HeaderText = "Экспорт";
            checkColumnExport.DataPropertyName = "Export";
            checkColumnExport.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            checkColumnExport.Width = dataGrid.Width * 8 / 100;
            this.dataGrid.Columns.Add(checkColumnExport);

            DataGridViewColumn checkColumnImport = new DataGridViewColumn(checkCell);
            checkColumnImport.ReadOnly = false;
            checkColumnImport.HeaderText = "Импорт";
            checkColumnImport.DataPropertyName = "Import";
            checkColumnImport.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            checkColumnImport.Width = dataGrid.Width * 8 / 100;
            this.dataGrid.Columns.Add(checkColumnImport);

            // Bound last, after the columns exist, so each column takes its value by
            // DataPropertyName from the RepTableField in its row.
            this.dataGrid.DataSource = editItem.TableFields;
        }

        /// <summary>
        /// Case-insensitive and culture-invariant, so VARCHAR and varchar count as the same type.
        /// Two nulls are equal, while null against any text counts as different.
        /// </summary>
        public bool IsDifferentType(string type1, string type2)
        {
            return !string.Equals(type1, type2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Only varchar and nvarchar count, in any letter case. RefreshFields logs a change between
        /// these two as a warning rather than an error.
        /// </summary>
        public bool IsStringType(string type)
        {
            if (type == null)
                return false;

            return type.Equals("varchar", StringComparison.InvariantCultureIgnoreCase)
                || type.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Reconciles TableFields with the database in place. It adds missing columns, updates
        /// changed ones, offers to remove stale ones and finally refreshes the grid. It throws
        /// before the wait cursor is set if no table-name handler is subscribed.
        /// </summary>
        public void RefreshFields()
        {
            if (tableNameHandler == null)
                throw new Exception("Не определен делегат TableNameEventHandler");
            string tableName = tableNameHandler();
            Cursor = Cursors.WaitCursor;
            // The finally block restores the cursor even if reading the columns or any prompt
            // throws.
            try
            {
                // список полей из базы
                SqlServer sqlServer = new SqlServer(this.connectionString);
                List<TableColumn> fields = sqlServer.GetColumns(tableName);

                // список старых полей 
                var oFields = new Hashtable();
                // This is the same list object as the grid's data source, so the additions and
                // removals below change the bound data directly.
                List<RepTableField> nFields = this.editItem.TableFields;
                // oFields collects the key of each existing field, and nnFields below collects the
                // key of each database column. Both keys come from UtilsEx.Key, so the two sides
                // are matched on the same form of the name. Entries with empty names are left out
                // of both.
                foreach (RepTableField f in nFields)
                {
                    if (!string.IsNullOrEmpty(f.Name))
                    {
                        string n = UtilsEx.Key(f.Name);
                        oFields[n] = true;
                    }
                }

                // ищем отсутствующие в списке старых полей
                var nnFields = new Hashtable();
                foreach (TableColumn f in fields)
                {
                    if (!string.IsNullOrEmpty(f.Name))
                    {
                        string n = UtilsEx.Key(f.Name);
                        nnFields[n] = true;
                    }
                }
                bool changed = false;
                foreach (TableColumn field in fields)
                {
                    if (!string.IsNullOrEmpty(field.Name))
                    {
                        string colName = UtilsEx.Key(field.Name);
                        object o = oFields[colName];
                        // The column is not yet known, so it is added with the database's type,
                        // length, scale and nullability. Import, Export and Custom are not set
                        // here, which is why the message after the loop asks the user to set
                        // flags.
                        if (o == null)
                        {
                            RepTableField tf = new RepTableField();
                            tf.Name = field.Name;
                            tf.Type = field.Type;
                            tf.Length = field.Length;
                            tf.Scale = field.Scale;
                            tf.AllowNull = field.AllowNull;
                            nFields.Add(tf);
                            changed = true;
                        }
                        else
                        {
                            // проверка соответствия названия столбца                       
                            RepTableField oTableField = nFields.FirstOrDefault(f => UtilsEx.Key(f.Name) == colName);
                            // The lookup failed despite the key check, so an error is logged and
                            // shown and this column is left untouched.
                            if (oTableField == null)
                            {
                                string message = string.Format("Не удалось найти позицию '{0}' в таблице '{1}'.", colName, tableName);
                                ReplLog.Error(message);
                                ReplLog.ShowError(message);
                                continue;
                            }

                            // типы
                            bool oAllowNull = oTableField.AllowNull; string oType = oTableField.Type; int oLength = oTableField.Length; int oScale = oTableField.Scale;
                            bool nAllowNull = field.AllowNull; string nType = field.Type; int nLength = field.Length; int nScale = field.Scale;

                            // изменилось ли ?
                            if (oAllowNull != nAllowNull)
                            {
                                string message = string.Format("Позиция '{0}' ('{1}') изменяет свою Nullable с '{2}' на '{3}'.", colName, tableName, oAllowNull ? "Да" : "Нет", nAllowNull ? "Да" : "Нет");
                                ReplLog.Warn(message);
                                ReplLog.ShowInfo(message);
                                oTableField.AllowNull = field.AllowNull;
                            }
                            if (IsDifferentType(oType, nType))
                            {
                                string message = string.Format("Позиция '{0}' ('{1}') изменяет свой тип с '{2}' на '{3}'.", colName, tableName, oType, nType);
                                // Only a switch between the two string types is a warning; varchar
                                // to nvarchar warns, while varchar to int is an error.
                                if (IsStringType(oType) && IsStringType(nType))
                                {
                                    ReplLog.Warn(message);
                                    ReplLog.ShowInfo(message);
                                }
                                else
                                {
                                    ReplLog.Error(message);
                                    ReplLog.ShowError(message);
                                }
                                oTableField.Type = nType;
                            }
                            if (oLength != nLength)
                            {
                                string message = string.Format("Позиция '{0}' ('{1}') изменяет свою длину с '{2}' на '{3}'.", colName, tableName, oLength, nLength);
                                // A longer column is a warning and a shorter one an error. A
                                // change from 50 to 100 warns and one from 100 to 50 errors, and
                                // the stored length becomes the new one either way.
                                if (oLength < nLength)
                                {
                                    ReplLog.Warn(message);
                                    ReplLog.ShowInfo(message);
                                }
                                else
                                {
                                    ReplLog.Error(message);
                                    ReplLog.ShowError(message);
                                }
                                oTableField.Length = nLength;
                            }
                            if (oScale != nScale)
                            {
                                string message = string.Format("Позиция '{0}' ('{1}') изменяет свой масштаб с '{2}' на '{3}'.", colName, tableName, oScale, nScale);
                                // Scale follows the same rule as length: growth warns and
                                // shrinking is an error.
                                if (oScale < nScale)
                                {
                                    ReplLog.Warn(message);
                                    ReplLog.ShowInfo(message);
                                }
                                else
                                {
                                    ReplLog.Error(message);
                                    ReplLog.ShowError(message);
                                }
                                oTableField.Scale = nScale;
                            }
                        }
                    }
                }
                if (changed)
                {
                    string message = string.Format("В таблицу '{0}' были добавлены новые позиции.", tableName);
                    ReplLog.Info(message);
                    ReplLog.ShowInfo(message + "\r\nПроставьте для них флаги.");
                }
                StringBuilder missedNames = new StringBuilder();
                List<RepTableField> delItems = new List<RepTableField>();
                // Stale fields are collected first and removed after the prompt, because removing
                // from the list while enumerating it would throw InvalidOperationException. Custom
                // fields are skipped, so expression rows added by AddRow are never offered for
                // deletion.
                foreach (RepTableField f in nFields)
                {
                    if (!string.IsNullOrEmpty(f.Name) && !f.Custom)
                    {
                        string n = UtilsEx.Key(f.Name);
                        if (nnFields[n] == null)
                        {
                            // Names are joined with a comma and line break for the prompt. The
                            // separator goes before every name except the first.
                            if (missedNames.Length > 0)
                                missedNames.Append(",\r\n");
                            missedNames.Append(f.Name);
                            delItems.Add(f);
                        }
                    }
                }

                if (delItems.Count > 0)
                {
                    // Nothing is removed unless the user answers Yes. On any other answer the
                    // stale fields stay in the list.
                    if (ReplLog.Ask("Удалить несуществующие поля: {0}?", missedNames.ToString()) == DialogResult.Yes)
                    {
                        foreach (RepTableField df in delItems)
                            nFields.Remove(df);
                        string message = string.Format("Из таблицы '{0}' были удалены несуществующие поля.", tableName);
                        ReplLog.Info(message);
                        ReplLog.ShowInfo(message);
                    }
                }
                this.RefreshGrid();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ToolStripUncheckAll_Click(object sender, System.EventArgs e)
        {
            // Clears both flags on every field, expression rows included, then refreshes because
            // the list does not notify the grid.
            foreach (RepTableField f in this.editItem.TableFields)
            {
                f.Import = false;
                f.Export = false;
            }
            this.RefreshGrid();
        }

        private void toolStripCheckAll_Click(object sender, System.EventArgs e)
        {
            // Sets both flags on every field, with the same refresh afterwards.
            foreach (RepTableField f in this.editItem.TableFields)
            {
                f.Import = true;
                f.Export = true;
            }
            this.RefreshGrid();
        }

        private void buttonRefresh_Click(object sender, System.EventArgs e)
        {
            // refresh the fields list
            this.RefreshFields();
        }

        /// <summary>
        /// The first qualifying cell decides the value and every qualifying selected cell is set to
        /// it, so a mixed selection becomes uniform. For example, a selection of true, false, true
        /// becomes all false. If that first cell holds no bool, the value stays true. Only Import
        /// and Export cells that already hold a bool are changed.
        /// </summary>
        void InvertValues()
        {
            int r = 0;
            bool val = true;
            foreach (DataGridViewCell cell in this.dataGrid.SelectedCells)
            {
                string propertyName = cell.OwningColumn.DataPropertyName;

                if ((propertyName == "Import" || propertyName == "Export") && cell.Value is bool)
                {
                    if ((r++ == 0) && (cell.Value is bool))
                        val = !(bool)cell.Value;
                    cell.Value = val;
                }
            }
        }

        /// <summary>
        /// Space inverts the selected values. In the grid the key is then reported as handled, so the
        /// grid does not toggle the current tick box again; elsewhere it goes on to normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The check is on the key alone, so Space inverts the grid's selected cells even when
            // focus is on the tool strip.
            if (keyData == Keys.Space)
            {
                InvertValues();
                return this.ActiveControl == this.dataGrid;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void dataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key and the Delete button take the same path, including the confirmation
            // prompt.
            if (e.KeyCode == Keys.Delete)
                this.DeleteSelectedRows();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedRows();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            this.AddRow();
        }

        /// <summary>
        /// Appends an expression field with fixed defaults: the name Новый, VARCHAR of length 500,
        /// scale 0 and nullable. Custom is set, so RefreshFields never offers to delete it and the
        /// grid shows it as an expression. Like RefreshFields, it throws unless a table-name
        /// handler is subscribed.
        /// </summary>
        void AddRow()
        {
            if (tableNameHandler == null)
                throw new Exception("Не определен делегат TableNameEventHandler");
            tableNameHandler();

            RepTableField newField = new RepTableField();
            newField.Name = "Новый";
            newField.Type = "VARCHAR";
            newField.Length = 500;
            newField.Scale = 0;
            newField.AllowNull = true;
            newField.Custom = true;
            editItem.TableFields.Add(newField);
            this.RefreshGrid();
        }

        void DeleteSelectedRows()
        {
            // Keyed by Name, so when the current row is also among the selected rows, it becomes
            // one entry and is removed once.
            Hashtable ht = new Hashtable();
            // The current row counts even when no whole row is selected, so a single focused cell
            // is enough to target its row.
            if (this.dataGrid.CurrentRow != null)
            {
                RepTableField field = this.dataGrid.CurrentRow.DataBoundItem as RepTableField;
                if (field != null)
                    ht[field.Name] = field;
            }
            foreach (DataGridViewRow row in this.dataGrid.SelectedRows)
            {
                RepTableField field = row.DataBoundItem as RepTableField;
                if (field != null)
                    ht[field.Name] = field;
            }
            if (ht.Count > 0)
            {
                var res = ReplLog.Ask("Удалить выделенные строки ?");
                if (res == DialogResult.Yes)
                {
                    // Fields are removed by reference from the bound list, and the grid is
                    // refreshed only after a Yes answer.
                    foreach (RepTableField delField in ht.Values)
                        editItem.TableFields.Remove(delField);
                    this.RefreshGrid();
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal. The base class then
            // disposes the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCTableFields));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripCheckAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripUncheckAll = new System.Windows.Forms.ToolStripButton();
            this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
            this.buttonDelete = new System.Windows.Forms.ToolStripButton();
            this.buttonAdd = new System.Windows.Forms.ToolStripButton();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripCheckAll,
            this.toolStripUncheckAll,
            this.buttonRefresh,
            this.buttonDelete,
            this.buttonAdd});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(374, 25);
            this.toolStrip1.TabIndex = 27;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripCheckAll
            // 
            this.toolStripCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCheckAll.Image")));
            this.toolStripCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCheckAll.Name = "toolStripCheckAll";
            this.toolStripCheckAll.Size = new System.Drawing.Size(23, 22);
            this.toolStripCheckAll.Text = "Выключить все";
            this.toolStripCheckAll.Click += new System.EventHandler(this.ToolStripUncheckAll_Click);
            // 
            // toolStripUncheckAll
            // 
            this.toolStripUncheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripUncheckAll.Image")));
            this.toolStripUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripUncheckAll.Name = "toolStripUncheckAll";
            this.toolStripUncheckAll.Size = new System.Drawing.Size(23, 22);
            this.toolStripUncheckAll.Text = "Включить все";
            this.toolStripUncheckAll.Click += new System.EventHandler(this.toolStripCheckAll_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
            this.buttonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(23, 22);
            this.buttonRefresh.Text = "Обновить список столбцов из БД";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(55, 22);
            this.buttonDelete.Text = "Удалить";
            this.buttonDelete.ToolTipText = "Удалить";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(61, 22);
            this.buttonAdd.Text = "Добавить";
            this.buttonAdd.ToolTipText = "Добавить столбец-выражение";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // dataGrid
            // 
            this.dataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Location = new System.Drawing.Point(0, 26);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(374, 311);
            this.dataGrid.TabIndex = 28;
            this.dataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGrid_KeyDown);
            // 
            // UCTableFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UCTableFields";
            this.Size = new System.Drawing.Size(374, 340);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
