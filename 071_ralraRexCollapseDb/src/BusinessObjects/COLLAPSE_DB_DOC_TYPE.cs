/*
 * Holds a document-type record of table id, name and description, and a selectable subclass for
 * list editing that is filled from a plain record through CopyTo.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.CollapseDb.BusinessObjects
{
    public class COLLAPSE_DB_DOC_TYPE
    {
        #region member variable

        private Int64 id_table;
        private string name;
        private string description;

        #endregion

        public Int64 ID_TABLE
        {
            get { return id_table; }
            set { id_table = value; }
        }

        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Copies the three shared values into dest and sets SELECTED to false, so every copied
        /// item starts unchecked; a null dest throws NullReferenceException.
        /// </summary>
        public void CopyTo(COLLAPSE_DB_DOC_TYPE_SELECT dest)
        {
            dest.ID_TABLE = ID_TABLE;
            dest.NAME = NAME;
            dest.DESCRIPTION = DESCRIPTION;
            dest.SELECTED = false;
        }
    }

    /// <summary>
    /// Inherits all record fields and adds only the selection flag.
    /// </summary>
    public class COLLAPSE_DB_DOC_TYPE_SELECT : COLLAPSE_DB_DOC_TYPE, ITableEditorItem
    {
        #region member variable

        private bool selected;

        #endregion

        public bool SELECTED
        {
            get { return selected; }
            set { selected = value; }
        }
    }
}
