/*
 * Warns when the goods in a movement do not match the goods of its contract lines that are still
 * open. It can report missing goods, extra goods, or both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractItemsValidationWarning : BaseValidationWarning
    {
        public InvalidContractItemsValidationWarning(INTERFIRM_MOVING obj)
        {
            StringBuilder builder = new StringBuilder();

            // Only contract lines whose QUANTITY differs from SATISFIED take part, so fully
            // satisfied contract lines need not appear in the document.
            IEnumerable<long> contractItemIds = obj.ContractItems
                .Where(i => i.QUANTITY != i.SATISFIED)
                .Select(i => i.ID_GOODS);
            IEnumerable<long> itemIds = obj.Items.Select(i => i.ID_GOODS);

            // Both checks compare ID_GOODS only, not quantities. With no mismatch, the message
            // ends up as an empty string.
            if (contractItemIds.Any(id => !itemIds.Contains(id)))
            {
                builder.AppendLine("Не все позиции, указанные в контракте, присутствуют в документе перемещения");
            }
            if (itemIds.Any(id => !contractItemIds.Contains(id)))
            {
                builder.AppendLine("Документ перемещения содержит позиции, не указанные в контракте");
            }

            _message = builder.ToString();
        }
    }
}
