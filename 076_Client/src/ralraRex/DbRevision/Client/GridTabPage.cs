/*
 * Forms the base tab page that holds one checksum table grid for a document type. Init creates the
 * grid, hooks its Load event and docks it, so Init must run before the grid loads. When Load
 * fires, OnLoad clears the grid's context menu, sets full-row selection, fixes the order of the
 * leading columns and then calls the subclass's CustomLoad.
 */
using System;
using System.Windows.Forms;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
    abstract class GridTabPage : TabPage
    {
        #region Properties

        /// <summary>
        /// An empty or null value marks a page that is not limited to one type.
        /// </summary>
        string doc_type;
        public string DOC_TYPE
        {
            get { return doc_type; }
            set { doc_type = value; }
        }
        
        protected TableEditorControl grid;
        public TableEditorControl Grid
        {
            get { return grid; }
        }

        #endregion

        #region Constructors

        public GridTabPage() { }
        public GridTabPage(string doc_type) : this() { this.doc_type = doc_type; }

        #endregion

        #region Methods

        public void Init(string mnemocode)
        {
            grid = new TableEditorControl();
            grid.Load += new EventHandler(OnLoad);
            grid.Mnemocode = mnemocode;
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            grid.ContextMenuGrid.Items.Clear();
            grid.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            
            // The display indexes 0 to 4 put the checkbox, type name, document name, local hash
            // and remote hash first, in that order.
            grid.GetColumn("SELECTED").DisplayIndex = 0;
            grid.GetColumn("DOC_TYPE_NAME").DisplayIndex = 1;
            grid.GetColumn("DOCUMENT_NAME").DisplayIndex = 2;
            grid.GetColumn("CHECKSUM_HEX").DisplayIndex = 3;
            grid.GetColumn("CHECKSUM_REMOTE_HEX").DisplayIndex = 4;

            // The type-name column is shown only when the page has no DOC_TYPE, because it would
            // hold the same value on every row of a one-type page.
            grid.GetColumn("DOC_TYPE_NAME").Visible = String.IsNullOrEmpty(doc_type);

            CustomLoad();
        }

        protected abstract void CustomLoad();

        /// <summary>
        /// Two GridTabPage instances are equal when their DOC_TYPE strings match, even if their
        /// subclasses differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is GridTabPage)
            {
                return (obj as GridTabPage).DOC_TYPE == DOC_TYPE;
            }
            return base.Equals(obj);
        }

        #endregion
    }
}
