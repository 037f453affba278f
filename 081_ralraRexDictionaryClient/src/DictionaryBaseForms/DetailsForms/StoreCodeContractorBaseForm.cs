/*
 * Edits STORE_CODE_CONTRACTOR records on ContractorDetailBaseForm, so each record is bound to a
 * contractor chosen in the inherited picker and refused without one; only the caption is set here.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.StoreCodeContractor;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Коды складов контрагента у поставщика
    /// </summary>
    public class StoreCodeContractorBaseForm :
                                           ContractorDetailBaseForm<STORE_CODE_CONTRACTOR, STORE_CODE_CONTRACTOR_BL, EditAction>
    {
        public StoreCodeContractorBaseForm()
        {
            this.Text = "Коды складов контрагента";
        }
    }
}
