/*
 * Grid panel for an XmlMapper that lists every block field of its invoice and lets the user edit
 * each block's XmlBlock spec. Init collects the blocks into BlocksXPath rows, binds them and adds
 * a read-only path column plus a popup column. Accepting the MappingControl dialog writes the new
 * spec straight into the block field through BlockSpec, and UpdateMapper then hands over to the
 * base implementation.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using ralraRex.GenericInvoiceLoader.Controls;


namespace ralraRex.GenericInvoiceLoader.Panel.Xml
{
    public partial class BlockXPathPanel : GridPanel
    {
        public BlockXPathPanel()
        {
            InitializeComponent();
            Init();
        }

        public override void Init()
        {
            base.Init();
            blocks.Clear();
            // The cast throws InvalidCastException if the received mapper is not an XmlMapper. The
            // list is cleared before the null check, so a missing mapper leaves it empty.
            XmlMapper mapper = (XmlMapper)RaiseReceiveMapper();
            if (mapper == null) return;
            foreach (RawField<XmlField> field in RawInvoice.GetFieldsByType<XmlField, XmlBlock, XmlCollection>(
                typeof(RawFieldBlock<XmlField, XmlBlock, XmlCollection>), mapper.XmlInvoice))
            {
                // GetFieldsByType is asked for block fields, and the is check keeps only those
                // before the cast.
                if (field is RawFieldBlock<XmlField, XmlBlock, XmlCollection>) 
                    blocks.Add(new BlocksXPath((RawFieldBlock<XmlField, XmlBlock, XmlCollection>)field));
            }
            DataSource = blocks;

            DataGridViewTextBoxColumn blockColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            blockColumn.HeaderText = @"Блок данных";
            blockColumn.DataPropertyName = "BlockName";
            blockColumn.ReadOnly = true;
            DataGridViewTextBoxColumn separatorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            separatorColumn.HeaderText = @"Разделитель";
            separatorColumn.DataPropertyName = "BlockSpec";
            separatorColumn.CellTemplate = new GenericInvoiceLoader.Controls.DataGridViewPopupCell();
            Init(blockColumn, separatorColumn);
            CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewCell cell = DataGridView.CurrentCell;
            if (cell is GenericInvoiceLoader.Controls.DataGridViewPopupCell)
            {
                ((GenericInvoiceLoader.Controls.DataGridViewPopupCell)cell).CellPopup -= new EventHandler(OnPopup);
                ((GenericInvoiceLoader.Controls.DataGridViewPopupCell)cell).CellPopup += new EventHandler(OnPopup);
            }
        }

        /// <summary>
        /// Uses the grid's current row index, which matches blocks because that list is the bound
        /// data source in its own order.
        /// </summary>
        private void OnPopup(object sender, EventArgs e)
        {
            BlocksXPath blockXPath = blocks[DataGridView.CurrentRow.Index];
            using (GenericInvoiceLoader.Controls.MappingControl<XmlBlock> mapEditor = 
                new GenericInvoiceLoader.Controls.MappingControl<XmlBlock>())
            {
                mapEditor.Init(blockXPath.BlockSpec);
                if (mapEditor.ShowDialog() == DialogResult.OK)
                {
                    blockXPath.BlockSpec = mapEditor.Value;
                    BindingSource.ResetItem(DataGridView.CurrentRow.Index); 
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this list already exists when the
        /// constructor calls Init.
        /// </summary>
        private List<BlocksXPath> blocks = new List<BlocksXPath>();

        protected override BaseMapper UpdateMapper()
        {
            foreach (BlocksXPath block in blocks)
            {
                block.BlockField.BlockFormatSpec = block.BlockSpec;
            }
            return base.UpdateMapper();
        }

    }
    /// <summary>
    /// Row object for one XML block. BlockName shows the block's description path, and BlockSpec
    /// reads and writes the block's spec directly, with no separate working copy.
    /// </summary>
    class BlocksXPath
    {
        private RawFieldBlock<XmlField, XmlBlock, XmlCollection> blockField;
        public RawFieldBlock<XmlField, XmlBlock, XmlCollection> BlockField { get { return blockField; } }
        public String BlockName 
        { 
            get 
            {
                // Each description along the path is prefixed with a slash, so descriptions
                // Invoice then Lines give "/Invoice/Lines", and an empty path gives an empty
                // string.
                RawField<XmlField>[] fields = RawInvoice.GetFieldPath<XmlField, XmlBlock, XmlCollection>(blockField.Name,
                    RawInvoice.Invoice<XmlField, XmlBlock, XmlCollection>());
                string fieldPath = string.Empty;
                foreach (RawField<XmlField> field in fields) 
                {
                    fieldPath = fieldPath + "/" + field.Description;
                }
                return fieldPath;
            } 
        }

        public XmlBlock BlockSpec { get { return blockField.BlockFormatSpec; } set { blockField.BlockFormatSpec = value; } }

        public BlocksXPath(RawFieldBlock<XmlField, XmlBlock, XmlCollection> block)
        {
            this.blockField = block;
        }
    }    
}
