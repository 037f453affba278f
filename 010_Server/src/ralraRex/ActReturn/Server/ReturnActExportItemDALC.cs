/*
 * Data access for export item rows, using one name for table and view and LowerMapper for columns;
 * ReturnActExportDALC attaches it as its detail.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.Common;

namespace ralraRex.ActReturn.Server
{
    public class ReturnActExportItemDALC : DALCBase
    {
        private const string TABLE = "MV_ACT_RETURN_EXPORT_ITEM";
        private const string VIEW = "MV_ACT_RETURN_EXPORT_ITEM";

        public ReturnActExportItemDALC()
            : base(typeof(ActReturnToContractorExportItem), TABLE, VIEW)
        {
            this.mapper = new LowerMapper();
        }
    }
}
