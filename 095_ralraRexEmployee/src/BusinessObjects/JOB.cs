/*
 * Reference entry for a job title with a name, description and deletion date. It is exposed as a
 * business-object row keyed by its Guid and shown by its name, and ToXml writes the filled-in
 * values.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Employee.BusinessObjects
{
    public class JOB : IBusinessObject
    {
        /// <summary>
        /// Defaults to Guid.Empty; nothing here creates an id, so one has to be assigned before
        /// ToXml will emit ID_JOB.
        /// </summary>
        private Guid id_job;
        public Guid ID_JOB
        {
            get
            {
                return id_job;
            }
            set
            {
                id_job = value;
            }
        }        

        private string name;
        public string NAME
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string description;
        public string DESCRIPTION
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        private DateTime date_deleted;
        public DateTime DATE_DELETED
        {
            get
            {
                return date_deleted;
            }
            set
            {
                date_deleted = value;
            }
        }

        #region XML
        /// <summary>
        /// Добляет информацию об объекте в XML
        /// </summary>
        /// <param name="root"></param>
        public void ToXml(XmlNode root)
        {
            // Name and description are skipped when null, empty or whitespace-only; DATE_DELETED
            // is never written.
            if (id_job != Guid.Empty)
                Utils.AddNode(root, "ID_JOB", id_job);

            if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(name.Trim()))
                Utils.AddNode(root, "NAME", name);

            if (!String.IsNullOrEmpty(description) && !String.IsNullOrEmpty(description.Trim()))
                Utils.AddNode(root, "DESCRIPTION", description);
        }        
        #endregion

        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return id_job; }
        }

        /// <summary>
        /// Always 0: only RowGuid identifies the row.
        /// </summary>
        public long RowId
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns the raw NAME, possibly null, with no trimming or formatting of the kind
        /// EMPLOYEE.RowText applies.
        /// </summary>
        public string RowText
        {
            get { return name ; }
        }

        #endregion
    }
}
