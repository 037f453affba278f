// Replacement for Aspose.Cells' PictureCollection, on NPOI: pictures placed on a sheet at a cell in their
// own size (any image format System.Drawing reads; stored as PNG).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class PictureCollection
    {
        private readonly Worksheet _worksheet;
        /// <summary>
        /// Only pictures added through this object are listed, so pictures already in an opened
        /// file get no index here. In Aspose.Cells, Pictures lists those too.
        /// </summary>
        private readonly List<Picture> _pictures = new List<Picture>();
        private IDrawing _drawing;

        internal PictureCollection(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public Picture this[int index]
        {
            get { return _pictures[index]; }
        }

        public int Add(int upperLeftRow, int upperLeftColumn, string fileName)
        {
            return Add(upperLeftRow, upperLeftColumn, File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// A MemoryStream gives its whole content, another stream what is left of it.
        /// </summary>
        public int Add(int upperLeftRow, int upperLeftColumn, Stream stream)
        {
            var memory = stream as MemoryStream;
            if (memory == null)
            {
                memory = new MemoryStream();
                stream.CopyTo(memory);
            }
            return Add(upperLeftRow, upperLeftColumn, memory.ToArray());
        }

        private int Add(int upperLeftRow, int upperLeftColumn, byte[] image)
        {
            IWorkbook book = _worksheet.Workbook.Book;
            int pictureIndex = book.AddPicture(ToPng(image), PictureType.PNG);
            if (_drawing == null)
                _drawing = _worksheet.Sheet.CreateDrawingPatriarch();

            IClientAnchor anchor = book.GetCreationHelper().CreateClientAnchor();
            anchor.Row1 = upperLeftRow;
            anchor.Col1 = upperLeftColumn;
            IPicture picture = _drawing.CreatePicture(anchor, pictureIndex);
            picture.Resize();

            _pictures.Add(new Picture(anchor));
            return _pictures.Count - 1;
        }

        private static byte[] ToPng(byte[] image)
        {
            using (var source = new MemoryStream(image))
            using (Image picture = Image.FromStream(source))
            using (var png = new MemoryStream())
            {
                picture.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }
    }
}
