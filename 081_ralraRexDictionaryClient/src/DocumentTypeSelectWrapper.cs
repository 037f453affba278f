/*
 * Exposes the document type chosen in the TABLE_DATA selection plugin. IdDocumentType maps
 * straight onto the base wrapper's SelectedMasterId, and DocumentType loads the matching
 * DOCUMENT_TYPE record through the business-logic provider on each read.
 */
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Common;

namespace ralraRex.Dictionary.Client
{
    public class DocumentTypeSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "TABLE_DATA";

        public long IdDocumentType
        {
            get { return this.SelectedMasterId; }
            set { this.SelectedMasterId = value; }
        }

        public DOCUMENT_TYPE DocumentType
        {
            get
            {
                DOCUMENT_TYPE_BL _dtBl = (DOCUMENT_TYPE_BL)BLProvider.Instance.GetBL(typeof(DOCUMENT_TYPE_BL));
                return (DOCUMENT_TYPE)_dtBl.Load(this.IdDocumentType);
            }
        }

        protected override string PluginCode
        {
            get { return pluginCode; }
        }
    }
}
