/*
 * Declares the WCF operations of the service: lookups of contractors, documents, goods, goods
 * groups, lots, series, stores and users, plus editing, unlocking and completing documents,
 * inventory, printing, and accepting, attaching and listing Kiz records. Each method marked
 * OperationContract becomes one request/reply exchange that clients call through a proxy built
 * from this contract. Most lookups come as a single-id and a list-of-ids pair, and several Kiz
 * queries take an offset or timestamp argument.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Contractor = ralraRex.SkladAPI.Contractor;
using Document = ralraRex.SkladAPI.Document;
using DocumentItem = ralraRex.SkladAPI.DocumentItem;
using Goods = ralraRex.SkladAPI.Goods;
using GoodsGroup = ralraRex.SkladAPI.GoodsGroup;
using KizInfoListRow = ralraRex.SkladAPI.ExchangeEntities.KizInfoListRow;
using KizInfoListRowEx = ralraRex.SkladAPI.ExchangeEntities.KizInfoListRowEx;
using Lot = ralraRex.SkladAPI.Lot;
using Series = ralraRex.SkladAPI.Series;
using Store = ralraRex.SkladAPI.Store;
using User = ralraRex.SkladAPI.User;

namespace ralraRex.SkladAPI
{
    [ServiceContract]
    interface ISkladAPIService
    {
        /// <summary>
        /// Operations are request/reply unless marked one-way, so even this void call returns only
        /// after the service replies or faults.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        DocumentItem AddItemToMovement(string idDocumentGlobal, long idLot, int quantity);

        /// <summary>
        /// Returns only a bool, so a caller cannot tell from the result why authentication failed.
        /// </summary>
        [OperationContract]
        bool AuthenticateUser(string userName, string passwordHash);

        [OperationContract]
        bool CompleteDocumentWithStatus(string idDocumentGlobal, byte documentType, string idUser, bool actionType);

        [OperationContract]
        long CreateAndReplaceSeriesInLot(long idLot, string seriesNumber, DateTime bestBefore, DateTime productionDate, string certificateNumber, string certOrg, DateTime certBegin, DateTime certEnd, string certComment);

        [OperationContract]
        Movement CreateMovement(long idStoreFrom, long idStoreTo);

        [OperationContract]
        bool DeleteDocumentItem(string idOocumentItemGlobal);

        /// <summary>
        /// documentType and operationType are raw byte codes; the contract accepts any byte value.
        /// </summary>
        [OperationContract]
        bool EditQuanityOfDocumentItem(string idDocumentItemGlobal, byte documentType, byte operationType, int quantity, int quantityBad, int quantityShortFall);

        [OperationContract]
        Contractor GetContractorById(string idContractorGlobal);

        /// <summary>
        /// The list form returns many contractors in one round trip instead of one call per id.
        /// </summary>
        [OperationContract]
        List<Contractor> GetContractorByListId(List<string> idContractorGlobalList);

        [OperationContract]
        List<Contractor> GetContractorsByName(string contractorName);

        [OperationContract]
        Document GetDocumentById(string idDocumentGlobal);

        [OperationContract]
        DocumentItem GetDocumentItemById(string documentItemGlobalId);

        [OperationContract]
        bool UnlockDocument(string documentGlobalId, byte documentType);

        /// <summary>
        /// Filter codes are raw byte and short values, and oneDateArg is passed through unchanged.
        /// </summary>
        [OperationContract]
        List<Document> GetDocumentsOfDatePeriod(DateTime dateFrom, DateTime dateTo, byte documentType, string documentNumber, byte operationType, byte storageModuleType, short dateOp, bool oneDateArg);

        [OperationContract]
        GoodsGroup GetGoodsGroupById(long idGroup);

        [OperationContract]
        List<GoodsGroup> GetGoodsGroupByListId(List<long> idGroupList);

        [OperationContract]
        List<GoodsGroup> GetGoodsGroupList();

        [OperationContract]
        List<GoodsGroup> GetGoodsGroupListByGoodsId(long idGoods);

        [OperationContract]
        List<DocumentItem> GetItemsOfDocument(string idDocumentGlobal, byte documentType);

        [OperationContract]
        List<Lot> GetLotsByNomenklatureAndSeries(long idGoods, long idSeries, string documentNumber);

        [OperationContract]
        List<Lot> GetLots(List<long> lotIdList);

        [OperationContract]
        Goods GetNomenklatureById(long idGoods);

        [OperationContract]
        List<Goods> GetNomenklatureByListId(List<long> idGoodsList);

        [OperationContract]
        Series GetSeriesById(long idSeries);

        [OperationContract]
        List<Series> GetSeriesByListId(List<long> idSeriesList);

        [OperationContract]
        List<User> GetUsers();

        [OperationContract]
        List<Store> GetWarehouses(byte storageModuleType);

        [OperationContract]
        Store GetWarehouse(long idStore);

        [OperationContract]
        bool UnlockProductOfLot(long idLot, int qty, Guid idDocGlobal);

        /// <summary>
        /// The document id array and a PrinterSettings object travel in one message, so
        /// PrinterSettings must be serializable by the service serializer.
        /// </summary>
        [OperationContract]
        bool BatchPrintingDocuments(string[] documentGlobalIndicies, string batchPrintingPacketGlobalId, byte printingMode, System.Drawing.Printing.PrinterSettings printerName);
        
        /// <summary>
        /// The four Updates operations share one shape: a DateTime reference in, a list of the
        /// matching entity type out.
        /// </summary>
        [OperationContract]
        List<Goods> GetNomenklatureUpdates(DateTime dateRef);

        [OperationContract]
        List<Series> GetSeriesUpdates(DateTime dateRef);

        [OperationContract]
        List<GoodsGroup> GetGoodsGroupUpdates(DateTime dateRef);

        [OperationContract]
        List<Contractor> GetContractorUpdates(DateTime dateRef);

        [OperationContract]
        void MakeInventory(InventoryItem[] items);

        /// <summary>
        /// Takes the same four arguments as CompleteDocumentWithStatus plus the items but returns
        /// void, so its outcome reaches the caller only as a normal return or a fault.
        /// </summary>
        [OperationContract]
        void CompleteExpendingDocument(string idDocumentGlobal, byte documentType, string idUser, bool actionType, DocumentItem[] items);

        /// <summary>
        /// A base64 string keeps arbitrary bytes intact inside a text message.
        /// </summary>
        [OperationContract]
        Kiz KizDecode(string base64);

        /// <summary>
        /// All pairs go in a single message.
        /// </summary>
        [OperationContract]
        void UpdateGoodsGtins(List<ExchangeEntities.LongAndStringPair> pairs);

        [OperationContract]
        List<KizInfoListRow> AcceptKizes(KizContainer[] items, string idUser);

        void DisposeKizes(Guid[] docIds, KizContainer[] kiZzZ, string idUser);

        /// <summary>
        /// GetRootLotInfo is keyed by Guid lot ids, while the ByLeafs variants take numeric ids;
        /// GetKizRootLotInfoByLeafs returns only Guids.
        /// </summary>
        [OperationContract]
        List<LotDetails> GetRootLotInfo(List<Guid> lotIds);

        [OperationContract]
        List<LotDetails> GetRootLotInfoByLeafs(List<long> lotIds);

        [OperationContract]
        List<Guid> GetKizRootLotInfoByLeafs(List<long> lotIds);

        /// <summary>
        /// timeStamp is nullable, so a caller may omit it.
        /// </summary>
        [OperationContract]
        List<KizInfoListRow> GetKizInfoList(List<Guid> kizGuids, long? timeStamp);

        [OperationContract]
        void OpenBox(KizContainer[] sscc, Guid idUser);

        [OperationContract]
        List<KizInfoListRow> GetChildKizInfoList(List<Guid> parentSsccKizGuidList, long offset);

        [OperationContract]
        List<KizInfoListRow> GetKizLotInfoList(List<KizContainer> kizList, List<long> lotIdList);

        [OperationContract]
        void AttachKizesAtExpendingDocuments(KizContainer[] kiZzZ, string idUser);

        /// <summary>
        /// Written fully qualified, this names the same DocumentItem type as the alias above.
        /// </summary>
        [OperationContract]
        void UnlockLots(List<ralraRex.SkladAPI.DocumentItem> lotInfoList);

        /// <summary>
        /// The fully qualified return type is the same KizInfoListRow that the alias names.
        /// </summary>
        [OperationContract]
        List<ExchangeEntities.KizInfoListRow> GetKizesOfDocumentItem(Guid documentItemIdGlobal, long lotId, long offset);

        /// <summary>
        /// WCF returns the out parameter in the reply together with the list, so one call yields
        /// both the rows and timeStampOut; the rows are KizInfoListRowEx and carry the extra global
        /// ids.
        /// </summary>
        [OperationContract]
        List<KizInfoListRowEx> GetKizInfoListBySync(long timeStamp, out long timeStampOut);

        [OperationContract]
        long GetKiz2DocumentItemTimeStamp();
    }
}
