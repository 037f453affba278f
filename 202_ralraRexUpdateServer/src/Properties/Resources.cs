/*
 * Static accessors for named strings and bitmaps in the assembly's embedded resources, all going
 * through one ResourceManager created on first use.
 */
namespace ralraRex.UpdateServer.Properties
{
    /// <summary>
    /// Ресурсы сборки: картинки кнопок и тексты диалогов заданий. Картинок, которые он называет, в
    /// исходниках нет, поэтому они дают null и кнопки остаются без картинок.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first access and then reused by every property. Its base
                // name has to match the embedded resources name for the lookups to work.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.UpdateServer.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string JobAddCaption
        {
            // GetString reads the value for the current UI culture and falls back to the neutral
            // resources, so each read of these captions follows the culture at that moment.
            get { return ResourceManager.GetString("JobAddCaption"); }
        }

        internal static string JobEditCaption
        {
            get { return ResourceManager.GetString("JobEditCaption"); }
        }

        internal static string JobDeleteCaption
        {
            get { return ResourceManager.GetString("JobDeleteCaption"); }
        }

        internal static string JobDeletingMessage
        {
            get { return ResourceManager.GetString("JobDeletingMessage"); }
        }

        internal static global::System.Drawing.Bitmap add
        {
            // GetObject's result is cast to Bitmap, so a resource of another type stored under
            // this name would throw InvalidCastException.
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("add"); }
        }

        internal static global::System.Drawing.Bitmap edit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("edit"); }
        }

        internal static global::System.Drawing.Bitmap delete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delete"); }
        }

        internal static global::System.Drawing.Bitmap play
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("play"); }
        }
    }
}
