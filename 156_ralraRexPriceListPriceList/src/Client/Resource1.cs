namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Ресурсы сборки (картинки кнопок формы заказа). Файл ресурсов пуст: картинок, которые он
    /// называет, в исходниках нет, поэтому свойства дают null и кнопки остаются без картинок.
    /// </summary>
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.PriceList.PriceList.Client.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap mn16_add
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mn16_add"); }
        }

        internal static global::System.Drawing.Bitmap mn16_delmark
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mn16_delmark"); }
        }
    }
}
