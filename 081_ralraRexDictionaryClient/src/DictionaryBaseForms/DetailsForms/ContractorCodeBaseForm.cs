/*
 * Edits CONTRACTOR_CODE records through CONTRACTOR_CODE_BL on ContractorDetailBaseForm, which
 * supplies the contractor picker and its required check; only the caption is set here.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.ContractorCode;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Код контрагента у поставщика
    /// </summary>
    public class ContractorCodeBaseForm :
                                           ContractorDetailBaseForm<CONTRACTOR_CODE, CONTRACTOR_CODE_BL, EditAction>
    {
        public ContractorCodeBaseForm()
        {
            this.Text = "Код контрагента";
        }
    }
}
