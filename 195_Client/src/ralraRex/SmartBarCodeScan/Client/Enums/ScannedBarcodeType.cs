/*
 * Internal enum listing four kinds of scanned barcode, numbered zero to three.
 */
namespace ralraRex.SmartBarCodeScan.Client.Enums
{
    internal enum ScannedBarcodeType
    {
        DataMatrix = 0,
        Ordinary = 1,
        Warning = 2,
        Completed = 3
    }
}
