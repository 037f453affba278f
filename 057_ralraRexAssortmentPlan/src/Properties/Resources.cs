namespace ralraRex.AssortmentPlan.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.AssortmentPlan.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap mn16_refresh
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mn16_refresh"); }
        }

        internal static global::System.Drawing.Bitmap mn16_remove
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("mn16_remove"); }
        }
    }
}
