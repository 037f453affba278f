// Stand-in for DevExpress.Utils.ImageCollection: a list of images of one size, for bar items and alerts.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container) { container.Add(this); }

        public void BeginInit() { }
        public void EndInit() { }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public Images Images { get; } = new Images();

        /// <summary>The images from the form's resources (none when the resource is missing).</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(); s.Images.AddRange(Images); return s; }
            set { Images.Clear(); if (value != null) foreach (Image i in value.Images) Images.Add(i); }
        }
    }
}
