/*
 * Holds the import settings for one external reference system and round-trips the chosen code
 * loader through XML. Serialize writes the dictionary type, the importer type and the loader's own
 * settings under a SETTINGS node. Deserialize reads them back in that order, rebuilds the loader
 * through CreateImporter and hands it the SETTINGS node. The system id given at construction is
 * passed to every loader created here.
 */
namespace ExtRefSystemExport.Client
{
    using System;
    using System.Text;
    using System.Xml;
    using ralraRex.MetaData.Core;
    using ExtRefSystemExport.BusinessObjects;
    using ExtRefSystemExport.Client.Loaders;

    public class ImportSettings
    {
        private DictType dictType;
        private AbstractCodeLoader importer;
        private Guid id_ext_ref_system;

        public Guid ID_EXT_REF_SYSTEM
        {
            get { return id_ext_ref_system; }
        }

        public ImportSettings(Guid id_ext_ref_system)
        {
            this.id_ext_ref_system = id_ext_ref_system;
        }

        public AbstractCodeLoader Importer
        {
            get { return importer; }
            set { importer = value; }
        }

        public void Serialize(XmlNode root)
        {
            // With no importer set nothing is written, so a later Deserialize finds no importer
            // type and leaves the importer as it was.
            if (Importer == null) { return; }
            Utils.AddNode(root, "DICT_TYPE", Importer.Type.ToString());
            Utils.AddNode(root, "IMPORTER_TYPE", Importer.ImporterType.ToString());
            XmlNode settings = Utils.AddNode(root, "SETTINGS");
            Importer.SaveSettings(settings);
        }

        public void Deserialize(XmlNode root)
        {
            // An absent or unknown DICT_TYPE leaves dictType at its current value, the enum
            // default on a new instance.
            string t = Utils.GetString(root, "DICT_TYPE");
            if (Enum.IsDefined(typeof(DictType), t ?? string.Empty))
            {
                this.dictType = (DictType)Enum.Parse(typeof(DictType), t, true);
            }
            string i = Utils.GetString(root, "IMPORTER_TYPE");
            XmlNode settings = root.SelectSingleNode("SETTINGS");
            // IsDefined with a string matches names exactly, so only a name stored in the enum's
            // own casing passes; the case-insensitive Parse then just converts it.
            if (Enum.IsDefined(typeof(ImporterType), i ?? string.Empty))
            {
                ImporterType importerType = (ImporterType)Enum.Parse(typeof(ImporterType), i, true);
                ImporterTypeDescription itd = new ImporterTypeDescription(importerType);
                this.importer = CreateImporter(this.id_ext_ref_system, itd.Type, this.dictType);
                this.importer.LoadSettings(settings);
            }
        }

        /// <summary>
        /// Maps an importer type to its loader class, passing the system id and dictionary type
        /// along; a type without a case returns null.
        /// </summary>
        public AbstractCodeLoader CreateImporter(Guid id_ext_ref_system, ImporterType importerType, DictType dictType)
        {
            AbstractCodeLoader abs = null;
            switch (importerType)
            {
                case ImporterType.DBF:
                    abs = new DbfCodeLoader(dictType, id_ext_ref_system);
                    break;
                case ImporterType.DBFMDV:
                    abs = new DbfMDVCodeLoader(dictType, id_ext_ref_system);
                    break;
                case ImporterType.Manual:
                    abs = new ManualCodeLoader(dictType, id_ext_ref_system);
                    break;
                case ImporterType.EKAT:
                    abs = new EkatLoader(dictType, id_ext_ref_system);
                    break;
            }
            return abs;
        }
    }
}
