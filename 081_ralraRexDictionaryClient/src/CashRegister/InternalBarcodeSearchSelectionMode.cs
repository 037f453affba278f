/*
 * Lists the ways barcode selection can run: by internal barcode only, by nomenclature, or by
 * nomenclature with FIFO and shelf life, each with a Display name for the UI.
 */
using System.ComponentModel.DataAnnotations;

namespace ralraRex.Dictionary.Client.CashRegister
{
    /// <summary>
    /// Режим подбора ШК
    /// </summary>
    public enum InternalBarcodeSearchSelectionMode
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Только по внутреннему ШК")]
        ByInternalBarcodeOnly,

        [System.ComponentModel.DataAnnotations.Display(Name = "По номенклатуре")]
        ByNomenclature,

        [System.ComponentModel.DataAnnotations.Display(Name = "По номенклатуре, с учетом FIFO и СГ")]
        ByNomenclatureWithFifoAndShelfLife,
    }
}
