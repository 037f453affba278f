/*
 * Marks a document WARN when any of its goods ids appear among the invalid goods, listing each
 * such product on its own line; otherwise the document gets OK.
 */
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.DownloadManager.Common.Validation
{
    internal class DocumentGoodsValidator
    {
        public ResultProcessing ValidateGoodsItems(List<InvalidGoodsProjection> invalidGoodsList, List<string> documentGoodsItems, string idDocument)
        {
            // Order follows invalidGoodsList, and each match adds a line of the form "* code name
            // (IdUnify)\n".
            string problemGoodsString = string.Concat(invalidGoodsList
                .Where(invalid => documentGoodsItems.Any(item => item.Equals(invalid.IdUnify))).Select(
                    product => string.Format("* {0} {1} ({2})\n", product.Code, product.Name, product.IdUnify)));
            if (!string.IsNullOrEmpty(problemGoodsString))
            {
                return new ResultProcessing()
                {
                    Code = "WARN",
                    Note = "Проблемные товары: \n" + problemGoodsString,
                    Id = idDocument
                };
            }
            // Unlike the WARN result, the OK result leaves Note unset.
            return new ResultProcessing() { Code = "OK", Id = idDocument };
        }
    }
}
