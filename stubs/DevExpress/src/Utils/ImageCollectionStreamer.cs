// Stand-in for DevExpress.Utils.ImageCollectionStreamer: the images of an image collection as the
// designer stores them in the form's resources.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
    [Serializable]
    public class ImageCollectionStreamer
    {
        public List<Image> Images { get; } = new List<Image>();
    }
}
