/*
 * Adds a checkbox state to the document-type checksum record so the record can be shown in an
 * editable table grid.
 */
namespace ralraRex.DbRevision.Client
{
    using ralraRex.MetaData.Core.MetaGe;
    using ReplicationShared.Exchangers.DbRevision;

    public class DOC_CHECKSUM_DOC_TYPE_SELECT : DOC_CHECKSUM_DOC_TYPE, ITableEditorItem
    {
        /// <summary>
        /// Kept only on the client and changed through SELECTED. A new item starts unselected.
        /// </summary>
        private bool selected;

        public bool SELECTED
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }
    }
}
