namespace ralraRex.UnifiedReferenceBook.Properties
{
    /// <summary>
    /// Ресурсы сборки (картинки кнопок и состояний). Картинок, которые читает код, в исходниках
    /// нет: файл ресурсов держит на их местах пустые картинки.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.UnifiedReferenceBook.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap accept
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("accept"); }
        }

        internal static global::System.Drawing.Bitmap config
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("config"); }
        }

        internal static global::System.Drawing.Bitmap delmark
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delmark"); }
        }

        internal static global::System.Drawing.Bitmap ini
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ini"); }
        }

        internal static global::System.Drawing.Bitmap refresh
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("refresh"); }
        }
    }
}
