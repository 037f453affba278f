/*
 * Adds nothing beyond the file loader: its settings overrides only call the base, so the same file
 * name and code page nodes are read and written.
 */
using System;
using System.Xml;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Абстрактный класс представляющий зарузчик импорта из файлового формата
    /// </summary>
    public abstract class AbstractFileCodeMapperLoader : AbstractFileCodeLoader
    {
        public override void LoadSettings(XmlNode root)
        {
            base.LoadSettings(root);
        }

        public override void SaveSettings(XmlNode root)
        {
            base.SaveSettings(root);
        }

        protected AbstractFileCodeMapperLoader(DictType type, Guid idExtRefSystem, ImporterType importerType) 
            : base(type, idExtRefSystem, importerType) {}
    }
}
