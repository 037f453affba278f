using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Evotor.Api.Models;

namespace ralraRex.Evotor.Api.Interfaces
{
    /// <summary>
    /// Облачный сервис касс: магазины, терминалы, сотрудники и документы; выгрузка товаров и остатков.
    /// </summary>
    public interface IEvotorApi
    {
        Task<EvotorResponse<EvotorBaseHeader, List<EvotorStore>>> GetStoresAsync(CancellationToken cancellationToken);

        Task<EvotorResponse<EvotorBaseHeader, List<EvotorDevice>>> GetDevicesAsync(CancellationToken cancellationToken);

        Task<EvotorResponse<EvotorBaseHeader, List<EvotorEmployee>>> GetEmployeesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Документы магазина (и терминала, если задан) за период закрытия, только указанных типов.
        /// </summary>
        Task<EvotorResponse<EvotorBaseHeader, List<EvotorDocument>>> GetDocumentsAsync(string storeUuid, string deviceUuid,
            DateTime? dateFrom, DateTime? dateTo, string[] types, CancellationToken cancellationToken);

        /// <summary>
        /// Удаляет товары магазина с указанными идентификаторами; null - все товары.
        /// </summary>
        Task<EvotorResponse<EvotorBaseHeader>> DeleteProductsAsync(string storeUuid, IEnumerable<string> productUuids, CancellationToken cancellationToken);

        Task<EvotorResponse<EvotorBaseHeader>> SetProductsAsync(string storeUuid, List<EvotorProduct> products, CancellationToken cancellationToken);

        /// <summary>
        /// Остатки товаров: идентификатор товара - количество.
        /// </summary>
        Task<EvotorResponse<EvotorBaseHeader>> SetQuantitiesAsync(string storeUuid, List<KeyValuePair<string, decimal>> quantities, CancellationToken cancellationToken);
    }
}
