/*
 * Maps a loader folder type to the subfolder name used for it: none for Base, "old" for Archive
 * and "deleted" for Deleted.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public class InvoiceLoaderFolderTypeDescription
    {
        private readonly string _suffix;
        private readonly InvoiceLoaderFolderType _type;

        public InvoiceLoaderFolderTypeDescription(InvoiceLoaderFolderType type)
        {
            _type = type;
            switch (_type)
            {
                case InvoiceLoaderFolderType.Base:
                    // An empty suffix makes Path.Combine(folder, Suffix) return the folder itself.
                    _suffix = string.Empty;
                    break;
                case InvoiceLoaderFolderType.Archive:
                    _suffix = "old";
                    break;
                case InvoiceLoaderFolderType.Deleted:
                    _suffix = "deleted";
                    break;
                // Any other enum value fails at construction, so every instance holds one of these
                // three suffixes.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public InvoiceLoaderFolderType Type
        {
            get { return _type; }
        }

        public string Suffix
        {
            get { return _suffix; }
        }
    }
}
