using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Картинка кнопки из набора: код (Mnemocode), текст и файл картинки.
    /// </summary>
    [Serializable]
    public class MetaButton : MetaBaseObject
    {
        private string text;
        private string imageName;
        [NonSerialized]
        private Image image;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Имя файла картинки (ищется в папке программы).
        /// </summary>
        public string ImageName
        {
            get { return imageName; }
            set { imageName = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// Загружает картинку из файла; при отсутствии файла картинка остаётся пустой.
        /// </summary>
        public void LoadImage(string fileName)
        {
            string path = Utils.FindFile(fileName);
            if (path == null || !File.Exists(path))
            {
                image = null;
                return;
            }
            using (Image loaded = Image.FromFile(path))
                image = new Bitmap(loaded);
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "Text", text);
            Utils.AddNode(node, "ImageName", imageName);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            text = Utils.GetString(node, "Text");
            imageName = Utils.GetString(node, "ImageName");
        }
    }
}
