namespace ralraRex.DeliveryList.Views.Properties
{
    /// <summary>
    /// Ресурсы сборки (картинки кнопок). Файл ресурсов пуст: картинок, которые он называет, в
    /// исходниках нет, поэтому свойства дают null и кнопки остаются без картинок.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.DeliveryList.Views.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap plus_32x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("plus_32x32"); }
        }

        internal static global::System.Drawing.Bitmap Удалить_32x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Удалить_32x32"); }
        }
    }
}
