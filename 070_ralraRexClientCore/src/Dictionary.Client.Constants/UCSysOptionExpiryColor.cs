namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Цвет выделения товара по сроку годности.
    /// </summary>
    public class UCSysOptionExpiryColor : UCSysOptionColor
    {
        public UCSysOptionExpiryColor()
        {
            Name = "UCSysOptionExpiryColor";
        }
    }
}
