using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public static class RecipientCodeUtils
    {
        /// <summary>
        /// True when the code is null or empty, or is an integer of zero or less. For example, "-1"
        /// and "0" count as empty, while "abc" does not.
        /// </summary>
        public static bool IsRecipientCodeEmpty(string recipientCode)
        {
            //Если код грузополучателя пустой, то проверяем только по ИНН (открытая НН)
            //новое! код грузополучателя может быть не проставленн что бы его проверять, для этого записываем -1 
            int codeRecipient;
            var recipientIsInt = int.TryParse(recipientCode, out codeRecipient);
            return string.IsNullOrEmpty(recipientCode)
                || recipientIsInt && codeRecipient <= 0;

        }
        //Возвращаем историю кодов грузополучателей
        public static List<CONTRACTOR_CODE> RecipientCodes(long idSupplier, string codeRecipient)
        {
            // Loads every code of this supplier that matches the given recipient code, including
            // ones marked deleted.
            var cbl = (CONTRACTOR_CODE_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL));
            var listCodeRecipient = new List<CONTRACTOR_CODE>(cbl.ListByCode(idSupplier, codeRecipient));
            //удаляем удаленные
            listCodeRecipient.RemoveAll(c => c.DATE_DELETED != System.DateTime.MinValue);
            return listCodeRecipient;
        }
    }
}
