/*
 * Checks a batch of supplier offers against the database and builds one error message. Offers
 * whose program is not found, or that have any unmatched contract item, are removed from the
 * batch. The remaining offers then get their contractor ids filled in by contractor code. Every
 * failure is written into Message, and any non-empty Message sets the batch timestamp back to the
 * value passed in.
 */
namespace ralraRex.DownloadManager.Common.Lgota.Validation
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;
  using ralraRex.Contracts.Interfaces;
  using ralraRex.Contracts.Server;
  using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
  using ralraRex.DownloadManager.Common.Validation;
  using ralraRex.MetaData.Server;

  public class LgotaSupplierOfferValidation
  {
    /// <summary>
    /// Built with a null connection string provider; every database lookup in this class goes
    /// through this instance.
    /// </summary>
    private readonly IImportValidationDataManager _importValidationDataManager = new ImportValidationDataManager((IConnectionStringProvider)null);
    private readonly DocumentContractorsValidator _contractorValidator;
    /// <summary>
    /// Set to true in the only constructor, so the contractor check in ValidateObject always runs.
    /// </summary>
    private readonly bool _checkContractors;

    public LgotaSupplierOfferValidation()
    {
      Message = string.Empty;
      Result = new List<ResultProcessing>();

      _contractorValidator = new DocumentContractorsValidator();
      _checkContractors = true;
    }

    public List<ResultProcessing> Result { get; private set; }

    public string Message { get; private set; }

    public void ValidateObject(ref SupplierOfferResult supplierOfferResult, long tsBeforeSave)
    {
      // Both lookups run on the full batch before anything is removed, so one offer can show up in
      // both error lists.
      var invSupplierOfferByTaskProgramm = GetInvalidSupplierOfferByTaskProgramm(supplierOfferResult);
      var invSupplierOfferByGosContractGoods = GetInvalidSupplierOfferByGosContractGoods(supplierOfferResult);

      //сообщения об ошибках
      StringBuilder stringBuilder = new StringBuilder();

      if (invSupplierOfferByTaskProgramm.Count != 0 || invSupplierOfferByGosContractGoods.Count != 0)
      {
        stringBuilder.AppendLine("Не удалось сопоставить все данные");

        if (invSupplierOfferByTaskProgramm.Count != 0)
        {
          // The {2}{1}{2} pattern puts the program id on a line of its own. For Number 5 and
          // IdProgram "p1" this gives the header line, then "p1", then an empty line.
          stringBuilder.AppendLine(
              invSupplierOfferByTaskProgramm.Aggregate(
                  string.Empty, (x, y) => x + string.Format("Для заявки поставщику Number = {0} не найдена программа {2}{1}{2}", y.Number, y.IdProgram, Environment.NewLine)));
        }

        if (invSupplierOfferByGosContractGoods.Count != 0)
        {
          // The inner Aggregate lists only the items flagged invalid, one id per line. Valid items
          // of the same offer are left out of the text.
          stringBuilder.AppendLine(
               invSupplierOfferByGosContractGoods.Aggregate(
               string.Empty, (x, y) => x + string.Format("Для заявки поставщику Number = {0} не найдены позиции госконтракта {2}{1}{2}", y.Number, y.SupplierOfferProjectionItem.Where(item => !item.Valid).Aggregate(string.Empty, (z, k) => z + string.Format("{0}{1}", k.Id, Environment.NewLine)), Environment.NewLine)));
        }

        Message = stringBuilder.ToString();
      }

      //удаление сбойных потребностей
      var result = supplierOfferResult.SupplierOffers.ToList();
      // Offers are dropped by matching Id, so any offer that shares an Id with an invalid
      // projection is removed as well.
      result = result.Where(x => invSupplierOfferByTaskProgramm.All(y => y.Id != x.Id)).ToList();
      result = result.Where(x => invSupplierOfferByGosContractGoods.All(y => y.Id != x.Id)).ToList();

      // The filtered array is written back onto the passed object, so the caller sees the reduced
      // batch.
      supplierOfferResult.SupplierOffers = result.ToArray();

      if (_checkContractors)
      {
        // Contractor errors are appended to the builder and copied into Message, so they also
        // trigger the timestamp reset below.
        ValidateContractors(supplierOfferResult, stringBuilder);
        Message = stringBuilder.ToString();
      }

      if (!string.IsNullOrEmpty(Message))
      {
        // Any program, contract-item or contractor mismatch restores the timestamp taken before saving, so
        // this batch is not treated as fully received.
        supplierOfferResult.TS = tsBeforeSave;
      }
    }

    /// <summary>
    /// Runs after invalid offers have been removed, so contractor errors refer only to offers that
    /// passed the program and contract-item checks.
    /// </summary>
    private void ValidateContractors(SupplierOfferResult result, StringBuilder sb)
    {
      if (result.SupplierOffers == null)
      {
        return;
      }

      // Each distinct non-empty code is looked up once in a single database call. Offers with an
      // empty code still go through the loop below.
      var restoredMcod = result.SupplierOffers.Where(constractor => !string.IsNullOrEmpty(constractor.ContractorMcod)).Select(
          constractor =>
          constractor.ContractorMcod).Distinct().ToList();

      var mcodInDbs = _importValidationDataManager.GetContractorByMcod(restoredMcod);

      foreach (var constractor in result.SupplierOffers)
      {
        var contractorInDb = _contractorValidator.GetContractorsGuidIfExists(mcodInDbs, constractor.ContractorMcod);

        if (contractorInDb.IsGuidExists)
        {
          // On a match the offer is changed in place, and its IdContractor is replaced with the
          // found global id.
          constractor.IdContractor = contractorInDb.GlobalId.ToString();
        }
        else
        {
          sb.AppendLine(
              string.Format(
                  "Заявка поставщику c Id  {0} : Не удалось обнаружить Контрагента по MCode {1}",
                  constractor.Id,
                  constractor.ContractorMcod));
        }
      }
    }

    /// <summary>
    /// An offer with null SupplierOfferItems is never reported here. An offer with at least one
    /// item whose id is not among the database results is reported.
    /// </summary>
    private List<InvalidSupplierOfferProjection> GetInvalidSupplierOfferByGosContractGoods(SupplierOfferResult supplierOfferResult)
    {
      List<InvalidSupplierOfferProjection> lIndivalidSupplierOfferProjection = new List<InvalidSupplierOfferProjection>();

      if (supplierOfferResult != null && supplierOfferResult.SupplierOffers != null)
      {
        var gosContractGoodList =
            supplierOfferResult.SupplierOffers.Where(x => x.SupplierOfferItems != null).SelectMany(x => x.SupplierOfferItems).
                Select(x => new Guid(x.IdGosContractGoods)).Distinct().ToList();

        var gosContractGoods = _importValidationDataManager.GetGosContractGoodsById(gosContractGoodList);

        // Matching compares each returned value's ToString text with the item's id string.
        lIndivalidSupplierOfferProjection.AddRange(supplierOfferResult.SupplierOffers.Where(x => x.SupplierOfferItems != null && x.SupplierOfferItems.Any(y => !gosContractGoods.Any(z => z.ToString() == y.IdGosContractGoods))).Select(x => new InvalidSupplierOfferProjection()
        {
          Id = x.Id,
          Number = x.Number,
          IdContractor = x.IdContractor,
          ContractorMcod = x.ContractorMcod,
          IdProgram = x.IdProgram,
          SupplierOfferProjectionItem = x.SupplierOfferItems.Select(y => new SupplierOfferProjectionItem()
          {
            Id = y.IdGosContractGoods,
            Valid = gosContractGoods.Any(z => z.ToString() == y.IdGosContractGoods)
          }).ToList()
        }));
      }

      return lIndivalidSupplierOfferProjection;
    }

    private List<InvalidSupplierOfferProjection> GetInvalidSupplierOfferByTaskProgramm(SupplierOfferResult supplierOfferResult)
    {
      List<InvalidSupplierOfferProjection> indivalidSupplierOfferProjection = new List<InvalidSupplierOfferProjection>();

      if (supplierOfferResult != null && supplierOfferResult.SupplierOffers != null)
      {
        // A null or badly formed IdProgram makes new Guid throw, which stops ValidateObject before
        // any message is built.
        var guids = supplierOfferResult.SupplierOffers.Select(x => new Guid(x.IdProgram)).Distinct().ToList();
        var taskProg = _importValidationDataManager.GetTaskProgramById(guids);

        //выберем те потребности, которые не имеют существующей программы в базе
        indivalidSupplierOfferProjection.AddRange(supplierOfferResult.SupplierOffers.Where(x => !taskProg.Any(y => y.ToString() == x.IdProgram)).Select(x => new InvalidSupplierOfferProjection()
        {
          Id = x.Id,
          Number = x.Number,
          IdContractor = x.IdContractor,
          ContractorMcod = x.ContractorMcod,
          IdProgram = x.IdProgram
        }));
      }

      return indivalidSupplierOfferProjection;
    }
  }
}
