/*
 * Generic grid panel that pairs each non-collection field of the current mapper's invoice with its
 * format spec so the user can edit the specs. Init rebuilds the Mapping list from the mapper,
 * binds it to the grid and adds a read-only field-path column plus a popup column. The popup opens
 * a MappingControl editor on the current row. Edited specs stay in each Mapping until UpdateMapper
 * copies them back into the invoice fields. Block fields are listed too and shown in bold.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.GenericInvoiceLoader.Controls;
using System.Collections.Generic;

namespace ralraRex.GenericInvoiceLoader.Panel
{
    public partial class MappingPanel<T,B,C> : GridPanel where T : IField, new() where B : IBlockField, new()  where C : ICollectionField, new()
    {
        public MappingPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Row i of the grid is bound to mappings[i]; OnCellPopup and ApplyBlockStyle both rely on
        /// that order matching.
        /// </summary>
        public List<Mapping<T,B,C>> mappings = new List<Mapping<T,B,C>>();

        public override void Init()
        {
            base.Init();

            BaseMapper mapper = RaiseReceiveMapper();

            // Returns before clearing, so when there is no mapper the list keeps whatever rows it
            // already had.
            if (mapper == null) return;

            mappings.Clear();

            // The cast requires the mapper's Invoice to be a RawFieldBlock with the same T, B and
            // C; otherwise it throws InvalidCastException.
            foreach (RawField<T> field in RawInvoice.GetFields<T, B, C>((RawFieldBlock<T, B, C>)mapper.Invoice))
            {
                // Collection fields get no row.
                if ((field is RawFieldCollection<T, C>)) continue;
                mappings.Add(new Mapping<T, B, C>(field));
            }

            DataSource = mappings;

            DataGridViewTextBoxColumn invoiceFieldColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            invoiceFieldColumn.HeaderText = @"Поля ПН";
            invoiceFieldColumn.DataPropertyName = "InvoiceFieldView";
            invoiceFieldColumn.ReadOnly = true;
            DataGridViewTextBoxColumn formatSpecColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            formatSpecColumn.HeaderText = @"Поля в файле";
            formatSpecColumn.DataPropertyName = "FormatSpec";
            formatSpecColumn.CellTemplate = new GenericInvoiceLoader.Controls.DataGridViewPopupCell();
            Init(invoiceFieldColumn, formatSpecColumn);
            CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
            ApplyBlockStyle();
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewCell cell = DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // The popup handler is detached before it is attached on every edit start, so repeated
            // edits open the editor once.
            if (cell is GenericInvoiceLoader.Controls.DataGridViewPopupCell) 
            {
                ((GenericInvoiceLoader.Controls.DataGridViewPopupCell)cell).CellPopup -= new EventHandler(OnCellPopup);
                ((GenericInvoiceLoader.Controls.DataGridViewPopupCell)cell).CellPopup += new EventHandler(OnCellPopup);
            }
        }

        private void OnCellPopup(object sender, EventArgs e)
        {
            using (GenericInvoiceLoader.Controls.MappingControl<T> mapEditor =  new GenericInvoiceLoader.Controls.MappingControl<T>())
            {
                // The row comes from the current grid row index. The editor's result is stored
                // only on the Mapping, and ResetItem redraws that one row.
                Mapping<T,B,C> mapping = mappings[DataGridView.CurrentRow.Index];
                mapEditor.Init(mappings[DataGridView.CurrentRow.Index].FormatSpec);
                if (mapEditor.ShowDialog() == DialogResult.OK)
                {
                    mapping.FormatSpec = mapEditor.Value;
                    BindingSource.ResetItem(DataGridView.CurrentRow.Index);
                }
            }
        }

        /// <summary>
        /// Copies every edited spec into its invoice field before delegating, so the base call runs
        /// with the edits in place.
        /// </summary>
        protected override BaseMapper UpdateMapper()
        {
            foreach (Mapping<T,B,C> mapping in mappings)
            {
                mapping.InvoiceField.FormatSpec = mapping.FormatSpec;
            }
            return base.UpdateMapper();
        }

        private void MappingPanel_Load(object sender, EventArgs e)
        {
            ApplyBlockStyle();
        }

        /// <summary>
        /// Runs at the end of Init and again on Load. IndexOf compares references, because Mapping
        /// does not override Equals, so each block finds its own row.
        /// </summary>
        private void ApplyBlockStyle()
        {
            foreach (Mapping<T,B,C> mapping in mappings) 
            {
                if (mapping.InvoiceField is RawFieldBlock<T, B, C>)
                {
                    Font defaultFont = DataGridView.DefaultCellStyle.Font;
                    // The default style is cloned so that setting a bold font changes only this
                    // first cell, not every cell sharing the grid default.
                    DataGridView.Rows[mappings.IndexOf(mapping)].Cells[0].Style = DataGridView.DefaultCellStyle.Clone();
                    DataGridView.Rows[mappings.IndexOf(mapping)].Cells[0].Style.Font = 
                        new Font(defaultFont, FontStyle.Bold);
                }
            }
        }
    }

    /// <summary>
    /// Row object for the mapping grid. It holds one invoice field and a working copy of that
    /// field's format spec, taken at construction.
    /// </summary>
    public class Mapping<T,B,C> where T : IField, new() where B : IBlockField, new()  where C : ICollectionField, new()
    {
        private RawField<T> invoiceField;
        private T formatSpec;
        public RawField<T> InvoiceField { get { return invoiceField; } }
        public T FormatSpec { get { return formatSpec; } set { formatSpec = value; } }
        public String FormatSpecView { get { return formatSpec.ToString(); } }

        public String InvoiceFieldView
        {
            get
            {
                // Joins the descriptions GetFieldPath returns for this name in the invoice from
                // RawInvoice.Invoice, prefixing each with a slash. For example, descriptions
                // Header then Number give "/Header/Number", and an empty path gives an empty
                // string.
                RawField<T>[] fields = RawInvoice.GetFieldPath<T, B, C>(invoiceField.Name, RawInvoice.Invoice<T,B,C>());
                string fieldPath = String.Empty;
                foreach (RawField<T> field in fields)
                {
                    fieldPath = fieldPath + "/" + field.Description;
                }
                return fieldPath;
            }

        }

        public Mapping(RawField<T> invoiceField)
        {
            this.invoiceField = invoiceField;
            this.formatSpec = InvoiceField.FormatSpec;
        }
    }
}
