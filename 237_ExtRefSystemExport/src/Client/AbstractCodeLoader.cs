/*
 * Base for importers of reference-system codes: a subclass produces the list in GetCodeName,
 * GetList stamps each entry with this loader's system id and dictionary type, and Import stores
 * the result in one business-layer transaction. A null list from GetList ends Import with nothing
 * written and no message. Subclasses also supply XML settings load and save, a settings control
 * and a text summary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Server;

namespace ExtRefSystemExport.Client
{
    public abstract class AbstractCodeLoader
    {
        protected Guid idExtRefSystem;
        protected DictType type;
        protected ImporterType importerType;

        public abstract void LoadSettings(XmlNode root);

        public abstract void SaveSettings(XmlNode root);

        public abstract IImporterSettingsControl SettingsControl { get; }

        public abstract String SettingsToString { get; }

        public Guid IdExtRefSystem
        {
            get { return idExtRefSystem; }
        }

        public DictType Type
        {
            get { return type; }
        }

        public ImporterType ImporterType
        {
            get { return importerType; }
        }

        public AbstractCodeLoader(DictType type,Guid idExtRefSystem,ImporterType importerType)
        {
            this.type = type;
            this.importerType = importerType;
            this.idExtRefSystem = idExtRefSystem;
        }

        /// <summary>
        /// Returns the codes to import, or null to abort; the out flag decides whether Import first
        /// removes the existing codes.
        /// </summary>
        protected abstract List<EXT_REF_SYSTEM_CODES> GetCodeName(out Boolean deleteBeforeSave);

        protected virtual List<EXT_REF_SYSTEM_CODES> GetList(out Boolean deleteBeforeSave)
        {
            List<EXT_REF_SYSTEM_CODES> codes = GetCodeName(out deleteBeforeSave);

            if(codes == null)
                return null;

            foreach(EXT_REF_SYSTEM_CODES code in codes)
            {
                code.ID_EXT_REF_SYSTEM = idExtRefSystem;
                code.DictType = Type;
            }

            return codes;
        }

        public virtual void Import()
        {
            Boolean deleteBeforeSave;

            List<EXT_REF_SYSTEM_CODES> codes = GetList(out deleteBeforeSave);

            if(codes == null)
                return;

            EXT_REF_SYSTEM_CODES_BL eBl = new EXT_REF_SYSTEM_CODES_BL();

            try
            {
                eBl.Prepare();

                // Deletion runs inside the same transaction as the save, so a failed save rolls it
                // back and the old codes remain.
                if (deleteBeforeSave)
                    eBl.DeleteCodes(idExtRefSystem, type);

                eBl.SaveCodes(codes);
                eBl.Commit();

                Logger.ShowMessage("Импорт завершен!", 0, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                // Any failure after Prepare undoes the whole transaction, then the exception goes
                // on to the caller and no completion message is shown.
                eBl.Rollback();
                throw;
            }
        }
    }
}
