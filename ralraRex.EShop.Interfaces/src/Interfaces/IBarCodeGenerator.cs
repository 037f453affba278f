namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Генератор штрихкода заказа.
    /// </summary>
    public interface IBarCodeGenerator
    {
        string NewCode(int barcodeValue);
    }
}
