using System;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Фильтр журнала производства, который документы-потребители (перемещение, расходная
    /// накладная) настраивают перед выбором производства основанием: склад-получатель, дата,
    /// состояние документа и получатель.
    /// </summary>
    public interface IProductionFilterComponent
    {
        long FilterIdStoreTo { get; set; }

        DateTime FilterDate { get; set; }

        string FilterDocumentState { get; set; }

        long FilterIdContractorRecipient { get; set; }
    }
}
