/*
 * Serves the assembly's button and tree images as static Bitmap properties. Each property looks up
 * its image by name in a ResourceManager that is created on first use. Every property goes through
 * GetBitmap, which casts the stored object and puts a fresh bitmap in its place when the lookup
 * yields null, so no property ever returns null.
 */
namespace ralraRex.QueryExecutor.Properties
{
    /// <summary>
    /// Ресурсы сборки (картинки кнопок и узлов дерева). Файл ресурсов пуст: картинок, которые он
    /// называет, в исходниках нет, поэтому свойства дают пустую картинку 16x16 (списки картинок
    /// дерева и прав не принимают null).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Holds the cached manager. It is created on the first read of ResourceManager and reused
        /// after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.QueryExecutor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            // GetObject returns null for a name the resources do not hold, and the fallback then
            // builds a new bitmap on every call, so repeated reads of one property give separate
            // objects. An object of another type stored under that name makes the cast throw.
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name) ?? new global::System.Drawing.Bitmap(16, 16);
        }

        internal static global::System.Drawing.Bitmap Add
        {
            // Each property passes a literal key, so renaming a property does not change the image
            // it loads; only the key string does.
            get { return GetBitmap("Add"); }
        }

        internal static global::System.Drawing.Bitmap ArrowToDown
        {
            get { return GetBitmap("ArrowToDown"); }
        }

        internal static global::System.Drawing.Bitmap ArrowToLeft1
        {
            get { return GetBitmap("ArrowToLeft1"); }
        }

        internal static global::System.Drawing.Bitmap ArrowToRight
        {
            get { return GetBitmap("ArrowToRight"); }
        }

        internal static global::System.Drawing.Bitmap ArrowToUp
        {
            get { return GetBitmap("ArrowToUp"); }
        }

        internal static global::System.Drawing.Bitmap BlueCircle
        {
            get { return GetBitmap("BlueCircle"); }
        }

        internal static global::System.Drawing.Bitmap CheckEmpty
        {
            get { return GetBitmap("CheckEmpty"); }
        }

        internal static global::System.Drawing.Bitmap CheckGreen
        {
            get { return GetBitmap("CheckGreen"); }
        }

        internal static global::System.Drawing.Bitmap Delete
        {
            get { return GetBitmap("Delete"); }
        }

        internal static global::System.Drawing.Bitmap Edit
        {
            get { return GetBitmap("Edit"); }
        }

        internal static global::System.Drawing.Bitmap Exec
        {
            get { return GetBitmap("Exec"); }
        }

        internal static global::System.Drawing.Bitmap FolderClose
        {
            get { return GetBitmap("FolderClose"); }
        }

        internal static global::System.Drawing.Bitmap FolderOpen
        {
            get { return GetBitmap("FolderOpen"); }
        }

        internal static global::System.Drawing.Bitmap GreenCircle
        {
            get { return GetBitmap("GreenCircle"); }
        }

        internal static global::System.Drawing.Bitmap Proc
        {
            get { return GetBitmap("Proc"); }
        }

        internal static global::System.Drawing.Bitmap RedCircle
        {
            get { return GetBitmap("RedCircle"); }
        }

        internal static global::System.Drawing.Bitmap Refresh
        {
            get { return GetBitmap("Refresh"); }
        }

        internal static global::System.Drawing.Bitmap ResultsToFile
        {
            get { return GetBitmap("ResultsToFile"); }
        }

        internal static global::System.Drawing.Bitmap Role
        {
            get { return GetBitmap("Role"); }
        }

        internal static global::System.Drawing.Bitmap Save
        {
            get { return GetBitmap("Save"); }
        }

        internal static global::System.Drawing.Bitmap Unproc
        {
            get { return GetBitmap("Unproc"); }
        }

        internal static global::System.Drawing.Bitmap Users
        {
            get { return GetBitmap("Users"); }
        }

        internal static global::System.Drawing.Bitmap YellowCircle
        {
            get { return GetBitmap("YellowCircle"); }
        }
    }
}
