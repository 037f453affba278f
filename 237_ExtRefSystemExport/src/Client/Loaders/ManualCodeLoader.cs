/*
 * Lets the user enter codes by hand in a dialog instead of reading a file, so it has no settings
 * to load, save, show or describe.
 */
namespace ExtRefSystemExport.Client.Loaders
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using ExtRefSystemExport.BusinessObjects;
    using System.Windows.Forms;
    using ralraRex.MetaData.Core;

    public class ManualCodeLoader : AbstractCodeLoader
    {
        public override void LoadSettings(XmlNode root)
        {
        }

        public override void SaveSettings(XmlNode root)
        {
        }

        public ManualCodeLoader(DictType type, Guid idExtRefSystem)
            : base(type, idExtRefSystem, ImporterType.Manual)
        {
        }

        protected override List<EXT_REF_SYSTEM_CODES> GetCodeName(out bool deleteBeforeSave)
        {
            deleteBeforeSave = true;
            using (ManualCodeNameForm form = new ManualCodeNameForm())
            {
                form.Init(idExtRefSystem, type);
                // Cancelling the dialog returns null rather than an empty list; on OK the form's
                // Codes are returned with deleteBeforeSave already set to true.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return form.Codes;
            }
        }

        public override IImporterSettingsControl SettingsControl
        {
            get { return null; }
        }

        public override string SettingsToString
        {
            get { return string.Empty; }
        }
    }
}
