/*
 * Rewrites the code-page byte of an existing DBF file's header in place; DEFAULT returns before
 * the file is opened.
 */
using System.IO;

namespace ralraRex.Export1c.Client
{
    public static class DbfUtils
    {
        public static void SetDbfDos(string fileName, EDbfCodePage dbfCodePage)
        {
            if (dbfCodePage == EDbfCodePage.DEFAULT)
            {
                return;
            }

            FileInfo fi = new FileInfo(fileName);
            // Clearing the attributes to Normal drops a read-only flag that would make the
            // read-write open below fail.
            fi.Attributes = FileAttributes.Normal;

            using (FileStream fileStream = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                // устанавливаем кодировку в dbf в байте 29: windows(201)/0xC9 или DOS(101)/0x65 (Код страницы 866)
                fileStream.Seek(29, System.IO.SeekOrigin.Begin);

                // для DOS устанавливаем кодировку DOS(101)/0x65 (Код страницы 866)
                if (dbfCodePage == EDbfCodePage.DOS)
                    fileStream.WriteByte(0x65);
                // Runs for the enum member whose numeric value is zero, writing the Windows byte
                // 0xC9.
                if ((int)dbfCodePage == 0)
                    fileStream.WriteByte(0xC9);
            }
        }
    }
}
