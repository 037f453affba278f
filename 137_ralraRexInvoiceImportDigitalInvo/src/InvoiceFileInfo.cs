/*
 * Tracks how many parts of a multi-part invoice source have been imported, and acts when a part
 * finishes or the source is deleted. The abstract base counts distinct imported part numbers
 * against the expected total. The draft subclass reports each imported part and each deletion to
 * stored procedures keyed by the draft id. The file subclass moves its file into an archive
 * subfolder once all parts from the base folder are imported, and on delete either erases the file
 * or moves it to a deleted subfolder. Both ProcessImported overrides ignore any file whose status
 * is not Imported.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using ralraRex.Common;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public abstract class InvoiceFileInfo
    {
        private readonly int _parts;
        /// <summary>
        /// Holds distinct part numbers; AddImportedPart skips duplicates, so ImportedParts counts
        /// each part once.
        /// </summary>
        private readonly List<int> _importedParts = new List<int>();

        protected InvoiceFileInfo(int parts)
        {
            _parts = parts;
        }

        public int Parts
        {
            get { return _parts; }
        }

        public int ImportedParts
        {
            // Example: adding parts 1, 1 and 2 gives a count of 2.
            get { return _importedParts.Count; }
        }
        public abstract void ProcessImported(DigitalInvoiceFile file, InvoiceLoaderFolderType folderType);
        public void AddImportedPart(int part)
        {
            if (_importedParts.Contains(part))
                return;
            _importedParts.Add(part);
        }
        public abstract void Delete(DigitalInvoiceFile file, InvoiceLoaderFolderType folderType);
    }

    public class InvoiceFileInfoDraft : InvoiceFileInfo
    {
        private readonly long _draftId;

        public InvoiceFileInfoDraft(long draftId, int parts)
            : base(parts)
        {
            _draftId = draftId;
        }

        public override void ProcessImported(DigitalInvoiceFile file, InvoiceLoaderFolderType folderType)
        {
            if (file.Status != Invoice.BusinessObjects.InvoiceImportStatus.EStatus.Imported)
                return;

            // The draft path does not call AddImportedPart, so ImportedParts stays 0 for drafts;
            // the procedure receives every imported part.
            UpdateImported(file.Part);
        }

        public override void Delete(DigitalInvoiceFile file, InvoiceLoaderFolderType folderType)
        {
            // Marks the whole draft by its id; the file and folderType arguments are not used.
            CustomDataService.ExecStoredProc("DRAFT_INVOICE_FILES_DELETED", CustomDataService.CreateSqlParameter("@ID", System.Data.SqlDbType.BigInt, _draftId)).AsNonQuery();
        }

        private void UpdateImported(int part)
        {
            CustomDataService.ExecStoredProc("DRAFT_INVOICE_FILES_IMPORTED",
                CustomDataService.CreateSqlParameter("@ID", System.Data.SqlDbType.BigInt, _draftId),
                CustomDataService.CreateSqlParameter("@PARTN", System.Data.SqlDbType.Int, part)
                ).AsNonQuery();
        }
    }

    public class InvoiceFileInfoFile : InvoiceFileInfo
    {
        private readonly FileInfo _file;

        public InvoiceFileInfoFile(FileInfo file, int parts)
            : base(parts)
        {
            this._file = file;
        }

        public override void ProcessImported(DigitalInvoiceFile file, InvoiceLoaderFolderType folderType)
        {
            if (file.Status != Invoice.BusinessObjects.InvoiceImportStatus.EStatus.Imported)
                return;

            AddImportedPart(file.Part);

            // The part is counted first, but only files in the base folder are moved; archive and
            // deleted copies are only counted.
            if (folderType != InvoiceLoaderFolderType.Base)
                return;

            // Example: with Parts = 3, the move happens after the third distinct imported part; a
            // repeated part does not advance the count.
            if (ImportedParts < Parts)
                return;

            string folder = _file.Directory.FullName;
            // The archive suffix names a subfolder of the file's own folder.
            string destinationPath = Path.Combine(folder, new InvoiceLoaderFolderTypeDescription(InvoiceLoaderFolderType.Archive).Suffix);
            
            MoveFile(destinationPath);
        }
        public override void Delete(DigitalInvoiceFile file, InvoiceLoaderFolderType folderType)
        {
            if (folderType == InvoiceLoaderFolderType.Deleted)
            {
                // In the deleted folder, removal is final: the file is erased and its loader cache
                // entry is dropped by supplier and file name.
                File.Delete(_file.FullName);
                DigitalInvoiceFileLoaderCache.Delete(file.SupplierId, file.FileName);
            }
            else
            {
                string folder = _file.Directory.FullName;

                if (folderType == InvoiceLoaderFolderType.Archive)
                    folder = _file.Directory.Parent.FullName;

                string destinationPath = Path.Combine(folder, new InvoiceLoaderFolderTypeDescription(InvoiceLoaderFolderType.Deleted).Suffix);
                MoveFile(destinationPath);
            }
        }
        private void MoveFile(string destinationDir)
        {
            // A missing source file is skipped without error.
            if (!File.Exists(_file.FullName))
                return;

            if (!Directory.Exists(destinationDir))
                Directory.CreateDirectory(destinationDir);

            // Copy with overwrite followed by delete acts as a move that replaces any same-named
            // file at the destination, where File.Move would throw on an existing target.
            File.Copy(_file.FullName, Path.Combine(destinationDir, _file.Name), true);
            File.Delete(_file.FullName);
        }
    }
}
