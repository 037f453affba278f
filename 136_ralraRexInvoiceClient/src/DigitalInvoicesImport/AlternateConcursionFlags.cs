using System;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
  /// <summary>
  /// Способы альтернативного сопоставления товаров электронной накладной (флажки; в настройках
  /// и в DigitalInvoiceImporter — имена через запятую, например "ByBarcode,ByCode").
  /// </summary>
  [Flags]
  public enum AlternateConcursionFlags
  {
    ByCode = 1,
    ByName = 2,
    ByPercent = 4,
    ByBarcode = 8
  }
}
