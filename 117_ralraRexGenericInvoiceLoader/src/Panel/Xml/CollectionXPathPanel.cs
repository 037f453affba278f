/*
 * Grid panel for an XmlMapper that lists every collection field of its invoice and lets the user
 * edit each collection's XmlCollection spec. Init gathers the collections into CollectionsXPath
 * rows, binds them and adds a read-only path column plus a popup column. Accepting the
 * MappingControl dialog writes the new spec straight into the collection field through
 * CollectionSpec. UpdateMapper then hands over to the base implementation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.GenericInvoiceLoader.Controls;

namespace ralraRex.GenericInvoiceLoader.Panel.Xml
{
    public partial class CollectionXPathPanel : GridPanel
    {
        public CollectionXPathPanel()
        {
            InitializeComponent();
            Init();
        }

        public override void Init()
        {
            base.Init();
            collections.Clear();
            // The cast throws InvalidCastException if the received mapper is not an XmlMapper. The
            // list is cleared before the null check, so a missing mapper leaves it empty.
            XmlMapper mapper = (XmlMapper)RaiseReceiveMapper();
            if (mapper == null) return;
            foreach (RawField<XmlField> field in RawInvoice.GetFieldsByType<XmlField, XmlBlock, XmlCollection>(
                typeof(RawFieldCollection<XmlField, XmlCollection>), mapper.XmlInvoice))
            {
                // GetFieldsByType is asked for collection fields, and the is check keeps only
                // those before the cast.
                if (field is RawFieldCollection<XmlField, XmlCollection>) 
                    collections.Add(new CollectionsXPath((RawFieldCollection<XmlField, XmlCollection>)field));
            }
            DataSource = collections;

            DataGridViewTextBoxColumn blockColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            blockColumn.HeaderText = @"Блок данных";
            blockColumn.DataPropertyName = "CollectionName";
            blockColumn.ReadOnly = true;
            DataGridViewTextBoxColumn separatorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            separatorColumn.HeaderText = @"Разделитель";
            separatorColumn.DataPropertyName = "CollectionSpec";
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
        /// Uses the grid's current row index, which matches collections because that list is the
        /// bound data source in its own order. ResetItem redraws only the edited row.
        /// </summary>
        private void OnPopup(object sender, EventArgs e)
        {
            CollectionsXPath collectionXPath = collections[DataGridView.CurrentRow.Index];
            using (GenericInvoiceLoader.Controls.MappingControl<XmlCollection> mapEditor = 
                new GenericInvoiceLoader.Controls.MappingControl<XmlCollection>())
            {
                mapEditor.Init(collectionXPath.CollectionSpec);
                if (mapEditor.ShowDialog() == DialogResult.OK)
                {
                    collectionXPath.CollectionSpec = mapEditor.Value;
                    BindingSource.ResetItem(DataGridView.CurrentRow.Index); 
                }
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this list already exists when the
        /// constructor calls Init.
        /// </summary>
        private List<CollectionsXPath> collections = new List<CollectionsXPath>();

        protected override BaseMapper UpdateMapper()
        {
            foreach (CollectionsXPath collection in collections)
            {
                collection.CollectionField.CollectionFormatSpec = collection.CollectionSpec;
            }
            return base.UpdateMapper();
        }

    }
    /// <summary>
    /// Row object for one XML collection. CollectionName shows the collection's description path,
    /// and CollectionSpec reads and writes the collection's spec directly, with no separate working
    /// copy.
    /// </summary>
    class CollectionsXPath
    {
        private RawFieldCollection<XmlField, XmlCollection> collectionField;
        public RawFieldCollection<XmlField, XmlCollection> CollectionField { get { return collectionField; } }
        public String CollectionName
        {
            get
            {
                // Each description along the path is prefixed with a slash, so descriptions
                // Invoice then Items give "/Invoice/Items", and an empty path gives an empty
                // string.
                RawField<XmlField>[] fields = RawInvoice.GetFieldPath<XmlField, XmlBlock, XmlCollection>(collectionField.Name,
                    RawInvoice.Invoice<XmlField, XmlBlock, XmlCollection>());
                string fieldPath = string.Empty;
                foreach (RawField<XmlField> field in fields)
                {
                    fieldPath = fieldPath + "/" + field.Description;
                }
                return fieldPath;
            }
        }

        public XmlCollection CollectionSpec { get { return collectionField.CollectionFormatSpec; } set { collectionField.CollectionFormatSpec = value; } }

        public CollectionsXPath(RawFieldCollection<XmlField, XmlCollection> collection)
        {
            this.collectionField = collection;
        }
    }    
}
