/*
 * Checks the supplier VAT rate of one return-act line against its retail rate and against the
 * goods reference rate. The reference rate is fetched through a delegate, and _message is set only
 * when a rule fails.
 */
using System;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using ralraRex.ActReturn.Server;
using ralraRex.Rest;

namespace ralraRex.ActReturn.Client.Validation
{
    /// <summary>
    /// Проверка позиции документа на неверную ставку НДС
    /// </summary>
    internal class InvalidVatValidationError : BaseValidationError
    {
        /// <summary>
        /// Создает объект проверки
        /// </summary>
        /// <param name="item">Позиция для проверки на ставку НДС</param>
        /// <param name="getReferenceVat">Функция получения ставки НДС из справочника номенклатуры</param>
        public InvalidVatValidationError(ActReturnToContractorItem item, Func<long, decimal> getReferenceVat)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            decimal referenceVat = getReferenceVat(item.ID_GOODS);

            // For example, VAT_SUP 0 with a reference rate of 10 gives the "enter manually"
            // message and stops. If both are 0, the second check passes.
            if (item.VAT_SUP == 0 && referenceVat != 0)
            {
                this._message =
                    string.Format(
                        "Ставка НДС равна 0. Ставку необходимо внести вручную (розн.: {0:F2}%, по справочнику номенкл.: {1:F2}%)",
                        item.VAT_SAL, referenceVat);
                return;
            }

            // For example, VAT_SUP 20 with reference 10 and retail 20 passes. VAT_SUP 18 with
            // reference 10 and retail 20 fails.
            if ((decimal)item.VAT_SUP != referenceVat && item.VAT_SUP != item.VAT_SAL)
                this._message =
                    string.Format(
                        "Ставка НДС должна быть равна розничной ({0:F2}%) или ставке по справочнику номенкл. ({1:F2}%)",
                        item.VAT_SAL, referenceVat);
        }
    }

}
