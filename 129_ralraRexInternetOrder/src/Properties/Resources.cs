namespace ralraRex.InternetOrder.Properties
{
    /// <summary>
    /// Ресурсы сборки (картинки кнопок редактора заказа). Файл ресурсов пуст: картинок, которые он
    /// называет, в исходниках нет, поэтому свойства дают null и кнопки остаются без картинок.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.InternetOrder.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Добавить_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Добавить_16x16"); }
        }

        internal static global::System.Drawing.Bitmap Убрать_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Убрать_16x16"); }
        }
    }
}
