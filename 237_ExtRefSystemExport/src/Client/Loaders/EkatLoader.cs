/*
 * Loads drug codes for an external reference system from the XML file named by the inherited
 * fileName. GetCodeName opens the file, requires a root "Документ" element and passes it to Save.
 * Save appends one code per "Препарат" element found under "СписокПрепаратов".
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client.Loaders
{
    public class EkatLoader : AbstractFileCodeLoader
    {
        public EkatLoader(DictType type, Guid idExtRefSystem)
            : base(type, idExtRefSystem, ImporterType.EKAT)
        { }

        protected override List<EXT_REF_SYSTEM_CODES> GetCodeName(out bool deleteBeforeSave)
        {
            // The caller is told not to clear existing codes before saving these.
            deleteBeforeSave = false;

            var retVal = new List<EXT_REF_SYSTEM_CODES>();
            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(fileName);
            var rootNode = doc.SelectSingleNode("Документ");
            if (rootNode == null) throw new Exception("Не верный формат файла, не найдена нода 'Документ'");
            Save(rootNode, retVal);
            return retVal;
        }

        public void Save(XmlNode doc, List<EXT_REF_SYSTEM_CODES> list)
        {
            var tabel = doc.SelectSingleNode("СписокПрепаратов");
            if(tabel == null)
                throw new Exception("Не верный формат файла, не найдена нода 'СписокПрепаратов'");

            var attNodes = tabel.SelectNodes("Препарат");

            foreach(XmlNode att in attNodes)
            {
                var code = new EXT_REF_SYSTEM_CODES();
                // The code is taken from the element's first attribute by position, whatever its
                // name; the name is the element's full inner text.
                code.CODE = att.Attributes[0].Value;
                code.NAME = att.InnerText;
                list.Add(code);
            }
        }
    }
}
