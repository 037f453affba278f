using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ralraRex.Controls.NewControls
{
    partial class ralraRexDataGridView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new System.Windows.Forms.DataGridView();
            this.pumContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefreshAll = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.pumContext.SuspendLayout();
            this.SuspendLayout();
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.RowHeadersWidth = 55;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.grid.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.grid.Size = new System.Drawing.Size(348, 164);
            this.grid.TabIndex = 0;
            this.grid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.grid.CellMouseDown += OnCellMouseDown;
            this.grid.RowPostPaint += OnRowPostPaint;
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            this.grid.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grid_ColumnAdded);

            this.pumContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miInsert, this.miEdit, this.miCopy, this.miDelete, this.miRestore, this.miRefreshAll });
            this.pumContext.Name = "pumContext";
            this.pumContext.Size = new System.Drawing.Size(203, 136);

            this.miInsert.Name = "miInsert";
            this.miInsert.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.miInsert.Size = new System.Drawing.Size(202, 22);
            this.miInsert.Text = "Добавить";
            this.miInsert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.miInsert.Click += new System.EventHandler(this.miInsert_Click);

            this.miEdit.Name = "miEdit";
            this.miEdit.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.miEdit.Size = new System.Drawing.Size(202, 22);
            this.miEdit.Text = "Исправить";
            this.miEdit.Click += new System.EventHandler(this.miEdit_Click);

            this.miCopy.Name = "miCopy";
            this.miCopy.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.miCopy.Size = new System.Drawing.Size(202, 22);
            this.miCopy.Text = "Размножить";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);

            this.miDelete.Name = "miDelete";
            this.miDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.miDelete.Size = new System.Drawing.Size(202, 22);
            this.miDelete.Text = "Удалить";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);

            this.miRestore.Name = "miRestore";
            this.miRestore.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) | System.Windows.Forms.Keys.Back)
            | System.Windows.Forms.Keys.Space)
            | System.Windows.Forms.Keys.Control)));
            this.miRestore.Size = new System.Drawing.Size(202, 22);
            this.miRestore.Text = "Восстановить";
            this.miRestore.Click += new System.EventHandler(this.miRestore_Click);

            this.miRefreshAll.Name = "miRefreshAll";
            this.miRefreshAll.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.miRefreshAll.Size = new System.Drawing.Size(202, 22);
            this.miRefreshAll.Text = "Обновить";
            this.miRefreshAll.Click += new System.EventHandler(this.miRefreshAll_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "ralraRexDataGridView";
            this.Size = new System.Drawing.Size(348, 164);
            this.Load += new System.EventHandler(this.ralraRexDataGridView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.pumContext.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Сетка
        /// </summary>
        private DataGridView grid;
        /// <summary>
        /// Пользовательское контекстное меню
        /// </summary>
        private ContextMenuStrip pumContext;
        /// <summary>
        /// Пунк меню добавление записи
        /// </summary>
        private ToolStripMenuItem miInsert;
        /// <summary>
        /// Пункт мею удаление записи
        /// </summary>
        private ToolStripMenuItem miDelete;
        /// <summary>
        /// Пункт меню "восстановить" запись
        /// </summary>
        private ToolStripMenuItem miRestore;
        /// <summary>
        /// Пункт меню "исправить" запись
        /// </summary>
        private ToolStripMenuItem miEdit;
        /// <summary>
        /// Пункт меню "обновить" запись
        /// </summary>
        private ToolStripMenuItem miRefreshAll;
        /// <summary>
        /// Пункт меню "размножить" запись
        /// </summary>
        private ToolStripMenuItem miCopy;
        #endregion
    }
}
