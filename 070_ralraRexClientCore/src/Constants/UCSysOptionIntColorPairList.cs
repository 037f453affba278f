/*
 * Edits a system option whose value is an XML list of integer and color pairs, shown in a
 * two-column grid bound to a BindingList. Object2Control parses the option value into that list
 * and paints each color cell. Clicking a color cell opens a color dialog that updates both the
 * pair and the cell. Control2Object serializes the list back into the option value. Subclasses
 * supply the column header texts through two abstract properties, which the constructor reads
 * right after the designer builds the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    public abstract class UCSysOptionIntColorPairList : UserControl, ISysOptionEditor
    {
        #region Fields ...

        /// <summary>
        /// Read from the base constructor before any subclass constructor body runs, so overrides
        /// must not depend on state the subclass sets there.
        /// </summary>
        protected abstract string ValueLabel { get; }
        protected abstract string ColorLabel { get; }

        /// <summary>
        /// Grid data source; grid row i is taken to be element i of this list by both
        /// Object2Control and the cell click handler.
        /// </summary>
        protected BindingList<ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR> pairList =
            new BindingList<ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR>();

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.DataGridView dataGridViewRows;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInt;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnColor;
        private ColorDialog dialog = new ColorDialog();

        #endregion Fields ...

        #region Constructor

        public UCSysOptionIntColorPairList()
            : base()
        {
            InitializeComponent();
            Initialize();
        }

        #endregion Constructor

        /// <summary>
        /// Must follow InitializeComponent, which creates these columns; automatic columns are
        /// turned off before binding so only the two designer columns appear, bound through their
        /// DataPropertyName values Value and Color.
        /// </summary>
        private void Initialize()
        {
            this.ColumnInt.HeaderText = ValueLabel;
            this.ColumnColor.HeaderText = ColorLabel;
            this.dataGridViewRows.AutoGenerateColumns = false;
            this.dataGridViewRows.DataSource = pairList;
        }

        /// <summary>
        /// Subclass hook; null means the values are valid, and ValidateValues passes the result on
        /// unchanged.
        /// </summary>
        protected virtual Exception ValidateForm()
        {
            return null;
        }

        #region ISysOptionEditor Members

        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            Exception ex = ValidateForm(); ;
            return ex;
        }

        /// <summary>
        /// Copies the bound list, including edits made in the grid, into a plain List for
        /// ListToXML.
        /// </summary>
        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION sysOption)
        {
            sysOption.VALUE = ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR.ListToXML(
                    new List<ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR>(pairList));
        }

        /// <summary>
        /// Clears the list first, so if the XML cannot be parsed the exception is swallowed and the
        /// grid stays empty.
        /// </summary>
        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION sysOption)
        {
            try
            {
                pairList.Clear();
                List<ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR> values = 
                    ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR.ListFromXML(sysOption.VALUE);
                foreach (ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR pair in values)
                {
                    pairList.Add(pair);
                }

                // Cell back colors are not bound to the data, so each one is painted from the pair
                // in the same position.
                for (int i = 0; i < dataGridViewRows.RowCount; i++)
                {
                    SetColor(dataGridViewRows.Rows[i].Cells[ColumnColor.Index], pairList[i].Color);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Using the same color for selection keeps the chosen color visible while the cell is
        /// selected.
        /// </summary>
        private void SetColor(DataGridViewCell cell, Color color)
        {
            cell.Style.BackColor = color;
            cell.Style.SelectionBackColor = cell.Style.BackColor;
        }

        /// <summary>
        /// Header clicks come with row index -1 and are ignored, as are indexes past the last row.
        /// </summary>
        private void dataGridViewRows_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex < 0) || (dataGridViewRows.Rows.Count <= e.RowIndex))
            {
                return;
            }

            if (e.ColumnIndex == this.ColumnColor.Index)
            {
                ralraRex.Dictionary.BusinessObjects.INT_COLOR_PAIR colorPair = this.pairList[e.RowIndex];
                if (colorPair == null)
                {
                    return;
                }

                // The dialog opens on the pair's current color; on OK the pair and the cell style
                // are both updated, since the style is not bound.
                ColorDialog dialog = new ColorDialog();
                dialog.Color = colorPair.Color;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    colorPair.Color = dialog.Color;
                    SetColor(this.dataGridViewRows.Rows[e.RowIndex].Cells[this.ColumnColor.Index],
                        dialog.Color);
                }
            }
        }

        #endregion ISysOptionEditor Members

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
            this.dataGridViewRows = new System.Windows.Forms.DataGridView();
            this.ColumnInt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnColor = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRows)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewRows
            // 
            this.dataGridViewRows.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRows.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInt,
            this.ColumnColor});
            this.dataGridViewRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewRows.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewRows.Name = "dataGridViewRows";
            this.dataGridViewRows.Size = new System.Drawing.Size(394, 316);
            this.dataGridViewRows.TabIndex = 0;
            this.dataGridViewRows.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRows_CellClick);
            // 
            // ColumnInt
            // 
            this.ColumnInt.DataPropertyName = "Value";
            this.ColumnInt.HeaderText = "ColumnInt";
            this.ColumnInt.Name = "ColumnInt";
            // 
            // ColumnColor
            // 
            this.ColumnColor.DataPropertyName = "Color";
            this.ColumnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnColor.HeaderText = "ColumnColor";
            this.ColumnColor.Name = "ColumnColor";
            // 
            // UCSysOptionIntColorPairList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewRows);
            this.Name = "UCSysOptionIntColorPairList";
            this.Size = new System.Drawing.Size(394, 316);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRows)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
