/*
 * Gives typed access to the assembly's embedded resources. A single ResourceManager is created on
 * first use, and each property asks it for one named bitmap.
 */
namespace ralraRex.Client.Core.Properties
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
                // The manager is created lazily, and the base name must match the embedded
                // resources name for any lookup to succeed.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.Client.Core.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap add
        {
            // Each name string must match the resource key exactly, including case; for example,
            // "Up" is capitalized while the others are not.
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("add"); }
        }

        internal static global::System.Drawing.Bitmap delete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delete"); }
        }

        internal static global::System.Drawing.Bitmap Up
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Up"); }
        }

        internal static global::System.Drawing.Bitmap down
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("down"); }
        }
    }
}
