/*
 * Fetches a supplier's draft invoice files from the database through a stored procedure and writes
 * each file, plus any reader settings, into a fresh temporary folder under the application's Temp
 * directory. Each draft is paired with the reader built for it. The written paths stay valid only
 * until Dispose deletes the whole temporary folder, so callers must finish reading the drafts
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    class DraftLoader : IDisposable
    {
        /// <summary>
        /// Random subfolder created by the constructor; every settings file and draft copy of this
        /// instance is written below it.
        /// </summary>
        private readonly string _tempFolder;

        public DraftLoader()
        {
            _tempFolder = CreateTempFolder();
        }

        /// <summary>
        /// Рекурсивное удаление папки.
        /// </summary>
        /// <param name="dir">Удаляемая папка.</param>
        private void RemoveTempFolder(string dir)
        {
            // Attributes are reset to Normal first because File.Delete fails on read-only files.
            // The recursive Directory.Delete then removes the emptied subfolders.
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories);
                foreach (string filename in files)
                {
                    File.SetAttributes(filename, FileAttributes.Normal);
                    File.Delete(filename);
                }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Create temporary folder to store draft files.
        /// </summary>
        private string CreateTempFolder()
        {
            // берем путь к каталогу приложения
            string regPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            string localPath = Path.Combine(regPath, "Temp");

            // if directory doesn't exist
            if (!Directory.Exists(localPath))
            {
                // then we create it
                Directory.CreateDirectory(localPath);
            }

            // Генерируем новое случайное имя. Для страховки еще один раз сносим каталог (вдруг случайный каталог уже есть)
            string tempfolder = Path.Combine(localPath, Path.GetRandomFileName());
            RemoveTempFolder(tempfolder);
            Directory.CreateDirectory(tempfolder);

            return tempfolder;
        }

        private void SaveFile(string filePath, byte[] bytes)
        {
            File.WriteAllBytes(filePath, bytes);
        }

        private List<DraftFileInfo> GetDrafts(long idSupplier, InvoiceLoaderFolderType folderType)
        {
            // Drafts are filtered by supplier and by the same folder-type suffix that names the
            // import subfolders in the file loader.
            var parameters = new SqlParameter[]
                                 {
                                     CustomDataService.CreateSqlParameter(
                                         "@ID_SUPPLIER", SqlDbType.BigInt, idSupplier),
                                     CustomDataService.CreateNullableSqlParameter(
                                         "@FOLDER_TYPE", SqlDbType.VarChar,new InvoiceLoaderFolderTypeDescription(folderType).Suffix)
                                 };

            const string commandText = "DRAFT_INVOICE_FILES_GET";
            return CustomDataService.ExecStoredProc(
                commandText, parameters).AsCustomDataServiceReader<GenericCollectionDataLoader<DraftFileInfo>
                                                 >().Collection;
        }

        private IDigitalInvoiceReader GetDraftReader(DraftFileInfo draftFileInfo)
        {
            // Without stored settings, the factory receives a null path.
            string settingsPath = null;
            if (draftFileInfo.InvoiceReaderSettings != null)
            {
                settingsPath = Path.Combine(_tempFolder, Path.GetRandomFileName());
                SaveFile(settingsPath, draftFileInfo.InvoiceReaderSettings);
            }
            return DigitalInvoiceReadersFactory.GetDigitalInvoiceReader(draftFileInfo.InvoiceReader, settingsPath);
        }

        /// <summary>
        /// Each returned draft has FilePath pointing at its temporary copy, and the map value is
        /// the reader built from that draft's reader name and settings.
        /// </summary>
        public Dictionary<DraftFileInfo, IDigitalInvoiceReader> Load(long idSupplier, InvoiceLoaderFolderType folderType)
        {
            List<DraftFileInfo> drafts = GetDrafts(idSupplier, folderType);

            var result = new Dictionary<DraftFileInfo, IDigitalInvoiceReader>();

            foreach (var draft in drafts)
            {
                IDigitalInvoiceReader invoiceReader = GetDraftReader(draft);

                // Each draft file is written under its stored name in its own subfolder, so two
                // drafts with the same name do not overwrite each other.
                string draftFolder = Path.Combine(_tempFolder, Path.GetRandomFileName());
                Directory.CreateDirectory(draftFolder);
                string filePath = Path.Combine(draftFolder, draft.FileName);

                SaveFile(filePath, draft.FileData);

                // Set here so the caller can build a FileInfo from the written copy.
                draft.FilePath = filePath;

                result.Add(draft, invoiceReader);
            }
            return result;
        }

        public void Dispose()
        {
            // Deletes every settings file and draft copy written by this instance in one pass.
            RemoveTempFolder(_tempFolder);
        }
    }
}
