/*
 * Holds one document's checksum row: the document type and name, the contractor in global and
 * local form, the local and remote checksum values and data, the document date, a plugin code and
 * a selection flag. CHECKSUM_HEX and CHECKSUM_REMOTE_HEX format the checksums for display, and
 * DOCUMENT_NAME adds the date. ToXml and FromXml carry only DOC_TYPE, ID_CONTRACTOR, ID_DOCUMENT,
 * CHECKSUM and CHECKSUM_DATA. The remote values, names, local contractor code, date, plugin code
 * and flag stay out of the XML exchanged by DOC_CHECKSUM_BL.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Server;
using System.Text;
           
namespace ReplicationShared.Exchangers.DbRevision
{
    public class DOC_CHECKSUM_DOC : ralraRex.MetaData.Core.MetaGe.ITableEditorItem
    {
        private string doc_type;
        private string doc_type_name;
        private long id_contractor_local;        
        private Guid id_contractor;
        private Guid id_document;
        private string document_name;
        private int checksum;
        private int checksum_remote;

        private DateTime doc_date;
        private string plugin_mnemocode;
        private string checksum_data;
        private string checksum_data_remote;
        private bool selected;

        public string DOC_TYPE
        {
            get { return doc_type; }
            set { doc_type = value; }
        }

        public string DOC_TYPE_NAME 
        {
            get { return doc_type_name; }
            set { doc_type_name = value; }
        }

        public long ID_CONTRACTOR_LOCAL
        {
            get { return id_contractor_local; }
            set { id_contractor_local = value; }
        }
        
        public Guid ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }
        
        public Guid ID_DOCUMENT
        {
            get { return id_document; }
            set { id_document = value; }
        }
        
        public string DOCUMENT_NAME
        {
            // The getter appends the document date as day.month.year after the word "от" unless
            // the date is MinValue. The setter stores only the bare name, so reading back after a
            // set can give a longer string.
            get { return document_name + (doc_date == DateTime.MinValue ? String.Empty : String.Format(" от {0:dd.MM.yyyy}", doc_date)); }
            set { document_name = value; }
        }

        public int CHECKSUM
        {
            get { return checksum; }
            set { checksum = value; }
        }

        public string CHECKSUM_HEX
        {
            // Formats as uppercase hex with no leading zeros: 255 gives 0xFF and -1 gives
            // 0xFFFFFFFF. A zero checksum shows as an empty string.
            get { return (CHECKSUM != 0 ? String.Format("0x{0:X}", CHECKSUM) : String.Empty); }
        }
        
        public int CHECKSUM_REMOTE
        {
            get { return checksum_remote; }
            set { checksum_remote = value; }
        }

        public string CHECKSUM_REMOTE_HEX
        {
            // Same formatting as CHECKSUM_HEX, applied to the remote value.
            get { return (CHECKSUM_REMOTE != 0 ? String.Format("0x{0:X}", CHECKSUM_REMOTE) : String.Empty); }
        }

        #region Xml

        public void FromXml(System.Xml.XmlNode root)
        {
            // Only these five fields are read; the others keep whatever values they held before.
            doc_type = root.GetString("DOC_TYPE");
            id_contractor = root.GetGuid("ID_CONTRACTOR");
            id_document = root.GetGuid("ID_DOCUMENT");
            checksum = root.GetInt("CHECKSUM");
            checksum_data = root.GetString("CHECKSUM_DATA");
        }

        public void ToXml(System.Xml.XmlNode root)
        {
            root.AddNode("DOC_TYPE", doc_type);
            root.AddNode("ID_CONTRACTOR", id_contractor);
            root.AddNode("ID_DOCUMENT", id_document);
            root.AddNode("CHECKSUM", checksum);
            root.AddNode("CHECKSUM_DATA", checksum_data);
        }

        #endregion
       
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        public string PLUGIN_MNEMOCODE
        {
            get { return plugin_mnemocode; }
            set { plugin_mnemocode = value; }
        }

        public string CHECKSUM_DATA
        {
            get { return checksum_data; }
            set { checksum_data = value; }
        }

        public string CHECKSUM_DATA_REMOTE
        {
            get { return checksum_data_remote; }
            set { checksum_data_remote = value; }
        }

        public bool SELECTED
        {
            get { return selected; }
            set { selected = value; }
        }
    }
}
