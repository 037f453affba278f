/*
 * Business object for an employee record, with a short display name built for lists and an XML
 * writer that emits only the filled-in personal fields. It also owns two lists, jobs and identity
 * documents, which callers fill directly. Default_job and Default_doc pick the entry flagged
 * IS_DEFAULT from those lists. ToXml writes only the employee's own scalar fields, so jobs and
 * documents must be serialized through their items' own ToXml.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using System.Xml;

namespace ralraRex.Employee.BusinessObjects
{
    public class EMPLOYEE : IBusinessObject
    {
        #region Fields
        /// <summary>
        /// Created once and never replaced; Docs and Jobs hand out these same instances, so callers
        /// add and remove items in place.
        /// </summary>
        private readonly List<IDENTITY_DOC> _docs = new List<IDENTITY_DOC>();
        private readonly List<EMPLOYEE_JOB> _jobs = new List<EMPLOYEE_JOB>();
        #endregion

        #region Properties

        public string SEX { get; set; }

        public Guid ID_EMPLOYEE { get; set; }

        public string LAST_NAME
        {
            get; set;
        }

        public string FIRST_NAME
        {
            get; set;
        }

        public string MIDDLE_NAME { get; set; }

        public DateTime BIRTHDATE { get; set; }

        public string INN { get; set; }

        public string ADDRESS_REG { get; set; }

        public string ADDRESS { get; set; }

        public string SNILS { get; set; }

        public string TAB_NUM_1C { get; set; }

        public string CODE_1C { get; set; }

        public string COMMENT { get; set; }

        public string ID_USER { get; set; }

        public DateTime DATE_DELETED { get; set; }

        public Guid ID_REPLICATION_NETWORK { get; set; }

        // штрих-код
        public string BARCODE { get; set; }

        #region IBusinessObject Members

        /// <summary>
        /// The row identity is the employee Guid; RowId is always 0, so only the Guid distinguishes
        /// rows.
        /// </summary>
        public Guid RowGuid
        {
            get { return ID_EMPLOYEE; }
        }

        public long RowId
        {
            get { return 0; }
        }

        /// <summary>
        /// Builds a short name from the first word of LAST_NAME, with its first letter upper-cased
        /// and the rest lower-cased, followed by initials of the first words of FIRST_NAME and
        /// MIDDLE_NAME. Example: LAST_NAME "  aBC def", FIRST_NAME "jo" and MIDDLE_NAME null give
        /// "Abc J."; Trim removes the trailing space left by the empty middle initial.
        /// </summary>
        public string RowText
        {
            get
            {
                string ln = String.IsNullOrEmpty(LAST_NAME) ? String.Empty : LAST_NAME.Trim().Split(' ')[0];
                ln = String.IsNullOrEmpty(ln) ? String.Empty : ln[0].ToString().ToUpper() + ln.Remove(0, 1).ToLower();

                string fn = String.IsNullOrEmpty(FIRST_NAME) ? String.Empty : FIRST_NAME.Trim().Split(' ')[0];
                string mn = String.IsNullOrEmpty(MIDDLE_NAME) ? String.Empty : MIDDLE_NAME.Trim().Split(' ')[0];
                // The middle initial appears only together with a first initial; with no first
                // name the result is the surname alone.
                string fi = fn.Length >= 1 ? fn[0].ToString().ToUpper() + "." : String.Empty;
                string mi = mn.Length >= 1 ? mn[0].ToString().ToUpper() + "." : String.Empty;
                // A null, empty or whitespace-only LAST_NAME makes the whole text empty, whatever
                // the other names hold.
                if (!String.IsNullOrEmpty(ln))
                    return String.Format("{0} {1}", ln, String.IsNullOrEmpty(fi) ? String.Empty : String.Format("{0} {1}", fi, mi)).Trim();

                return String.Empty;
            }
        }
        #endregion
        #endregion

        #region XML
        /// <summary>
        /// Adds one child node per filled field; most strings are left out when null, empty or
        /// whitespace-only, and BIRTHDATE is left out when it equals DateTime.MinValue.
        /// DATE_DELETED and ID_REPLICATION_NETWORK are never written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (ID_EMPLOYEE != Guid.Empty)
                Utils.AddNode(root, "ID_EMPLOYEE", ID_EMPLOYEE);

            if (!String.IsNullOrEmpty(LAST_NAME) && !String.IsNullOrEmpty(LAST_NAME.Trim()))
                Utils.AddNode(root, "LAST_NAME", LAST_NAME);

            if (!String.IsNullOrEmpty(FIRST_NAME) && !String.IsNullOrEmpty(FIRST_NAME.Trim()))
                Utils.AddNode(root, "FIRST_NAME", FIRST_NAME);

            if (!String.IsNullOrEmpty(MIDDLE_NAME) && !String.IsNullOrEmpty(MIDDLE_NAME.Trim()))
                Utils.AddNode(root, "MIDDLE_NAME", MIDDLE_NAME);

            if (BIRTHDATE != DateTime.MinValue)
                Utils.AddNode(root, "BIRTHDATE", Utils.SqlDate(BIRTHDATE));

            // SEX and BARCODE are checked only for null or empty, so a whitespace-only value is
            // still written.
            if (!String.IsNullOrEmpty(SEX))
                Utils.AddNode(root, "SEX", SEX);

            if (!String.IsNullOrEmpty(INN) && !String.IsNullOrEmpty(INN.Trim()))
                Utils.AddNode(root, "INN", INN);

            if (!String.IsNullOrEmpty(ADDRESS_REG) && !String.IsNullOrEmpty(ADDRESS_REG.Trim()))
                Utils.AddNode(root, "ADDRESS_REG", ADDRESS_REG);

            if (!String.IsNullOrEmpty(ADDRESS) && !String.IsNullOrEmpty(ADDRESS.Trim()))
                Utils.AddNode(root, "ADDRESS", ADDRESS);

            if (!String.IsNullOrEmpty(SNILS) && !String.IsNullOrEmpty(SNILS.Trim()))
                Utils.AddNode(root, "SNILS", SNILS);

            if (!String.IsNullOrEmpty(TAB_NUM_1C) && !String.IsNullOrEmpty(TAB_NUM_1C.Trim()))
                Utils.AddNode(root, "TAB_NUM_1C", TAB_NUM_1C);

            if (!String.IsNullOrEmpty(CODE_1C) && !String.IsNullOrEmpty(CODE_1C.Trim()))
                Utils.AddNode(root, "CODE_1C", CODE_1C);

            if (!String.IsNullOrEmpty(COMMENT) && !String.IsNullOrEmpty(COMMENT.Trim()))
                Utils.AddNode(root, "COMMENT", COMMENT);

            // ID_USER is a string; it is written as a Guid only when Utils.GetGuid turns it into a
            // non-empty Guid.
            if (Utils.GetGuid(ID_USER) != Guid.Empty)
                Utils.AddNode(root, "ID_USER", Utils.GetGuid(ID_USER));

            if (!String.IsNullOrEmpty(BARCODE))
                Utils.AddNode(root, "BARCODE", BARCODE);     
        }
        #endregion

        public List<EMPLOYEE_JOB> Jobs
        {
            get { return _jobs; }
        }

        public List<IDENTITY_DOC> Docs
        {
            get { return _docs; }
        }

        /// <summary>
        /// List.Find returns the first job with IS_DEFAULT set, in list order, or null when none is
        /// flagged; Default_doc works the same way over Docs.
        /// </summary>
        public EMPLOYEE_JOB Default_job
        {
            get { return _jobs.Find(j => j.IS_DEFAULT); }
        }

        public IDENTITY_DOC Default_doc
        {
            get { return _docs.Find(d => d.IS_DEFAULT); }
        }
    }
}
