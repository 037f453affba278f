/*
 * Holds the assembly's resource manager and exposes four button images through it. Each image
 * property reads the single shared manager, which is built on first use and then reused by every
 * later read.
 */
namespace ralraRex.Inventory.Client.Properties
{
    /// <summary>
    /// Ресурсы сборки (картинки кнопок листа инвентаризации). Файл ресурсов пуст: картинок, которые он
    /// называет, в исходниках нет, поэтому свойства дают null и кнопки остаются без картинок.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read; after that it holds the one manager every
        /// image property goes through.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Builds the manager only on the first read, looking resources up by this base
                // name in the assembly that contains Resources.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.Inventory.Client.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Each image property casts whatever GetObject returns to Bitmap, so a null result stays
        /// null, while an object of another type would throw InvalidCastException.
        /// </summary>
        internal static global::System.Drawing.Bitmap Добавить_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Добавить_16x16"); }
        }

        internal static global::System.Drawing.Bitmap Редактировать_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Редактировать_16x16"); }
        }

        internal static global::System.Drawing.Bitmap Удалить_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Удалить_16x16"); }
        }

        internal static global::System.Drawing.Bitmap Копировать_16x16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Копировать_16x16"); }
        }
    }
}
