/*
 * Data access for export headers, which reads both table and view from the same source and maps
 * columns through LowerMapper.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.Common;

namespace ralraRex.ActReturn.Server
{
    public class ReturnActExportDALC : DALCBase
    {
        private const string TABLE = "MV_ACT_RETURN_TO_CONTRACTOR_EXPORT";
        private const string VIEW = "MV_ACT_RETURN_TO_CONTRACTOR_EXPORT";

        public ReturnActExportDALC()
            : base(typeof(ActReturnToContractorExport), TABLE, VIEW)
        {
            this.mapper = new LowerMapper();
            // Export items load as details and link to their header through
            // id_act_return_to_contractor.
            this.detailDALC = new ReturnActExportItemDALC();
            this.detailsParentFieldName = "id_act_return_to_contractor";
            KeyIdName = "ID_ACT_RETURN_TO_CONTRACTOR";
        }
    }
}
