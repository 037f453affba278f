// Stand-in for DevExpress.Utils.Images: the images of an image collection, with their key names.
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class Images : Collection<Image>
    {
        private readonly System.Collections.Generic.Dictionary<int, string> keys = new System.Collections.Generic.Dictionary<int, string>();

        /// <summary>The image at the index, or null when the collection has none there.</summary>
        public new Image this[int index] { get { return index >= 0 && index < Count ? base[index] : null; } set { base[index] = value; } }

        public void SetKeyName(int index, string name) { keys[index] = name; }
    }
}
