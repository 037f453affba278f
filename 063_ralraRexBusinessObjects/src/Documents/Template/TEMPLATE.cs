/*
 * A named template with XML text and a default flag, loaded from a DataRow. It derives from
 * DocumentBusinessObject, but it overrides the document members with fixed empty answers: no
 * items, no code, state 0, table data 0 and no affected stores. Its setters discard what they
 * receive. None of its properties carry MapData attributes, and PrimaryKey names ID_TEMPLATE.
 */
using System;
using System.Collections;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.BusinessObjects.Documents.Template
{
	[Serializable]
	[DisplayNameEx("Шаблон")]
	public class TEMPLATE : DocumentBusinessObject
	{
		protected long idTemplate;
		protected long idTableData;
		protected string name;
		protected string xml;
		protected bool isDefault;

        public TEMPLATE()
        {

        }
        public TEMPLATE(DataRow row)
        {
            ID_TEMPLATE = DalcUtils.GetLong(row, "ID_TEMPLATE");
            ID_TABLE_DATA = DalcUtils.GetLong(row, "ID_TABLE_DATA");
            NAME = DalcUtils.GetString(row, "NAME");
            XML = DalcUtils.GetString(row, "XML");
            // Only a stored 1 counts as default; 0, 2 or any other short value gives false.
            IS_DEFAULT = DalcUtils.GetShort(row, "IS_DEFAULT") == 1;
        }
		#region Properties

        public long ID_TEMPLATE
        {
            get { return idTemplate; }
            set { idTemplate = value; }
        }
        public long ID_TABLE_DATA
        {
            get { return idTableData; }
            set { idTableData = value; }
        }
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        public string XML
        {
            get { return xml; }
            set { xml = value; }
        }
        public bool IS_DEFAULT
        {
            get { return isDefault; }
            set { isDefault = value; }
        }
        #endregion Properties
        #region Derived
        public override DateTime DATE_MODIFIED
        {
            // Always returns default(DateTime), which is DateTime.MinValue, and the setter ignores
            // the assigned value.
            get { return new DateTime(); }
            set { }
        }
        public override long[] storesAffected
        {
            // A new empty array on each read, so the template reports no affected stores.
            get { return new long[]{}; }
        }
        public override DateTime DATE_MODIFIED_STATE
        {
            get { return new DateTime(); }
            set { }
        }

        public override object Code
        {
            // There is no code for a template, so callers formatting Code must handle null.
            get { return null; }
        }

        public override string DocumentType
        {
            get { return "Template"; }
        }

        public override IList Items
        {
            // Always null with a no-op setter, so code that iterates Items on documents must check
            // for null here.
            get { return null; }
            set { }
        }

        protected override string IdPropertyName
        {
            get { return base.IdPropertyName; }
        }

        /// <summary>
        /// Adds nothing over the base implementation; it is not tied to ID_TEMPLATE here.
        /// </summary>
        public override long ObjectId
        {
            get { return base.ObjectId; }
        }

        public override string PrimaryKey
        {
            get { return "ID_TEMPLATE"; }
        }

        public override EDocumentState State
        {
            // Returns the enum value whose number is 0 and ignores assignments.
            get { return 0; }
            set {  }
        }

        public override long TableData
        {
            get { return 0; }
        }
		#endregion
	}

}
