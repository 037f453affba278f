using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Файлы для скачивания по их локальным именам (без учёта регистра); файл с тем же именем
    /// заменяет прежний.
    /// </summary>
    public class RemoteFileCollection : KeyedCollection<string, RemoteFile>
    {
        public RemoteFileCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        protected override string GetKeyForItem(RemoteFile item)
        {
            return item.LocalName;
        }

        public new void Add(RemoteFile item)
        {
            Remove(item.LocalName);
            base.Add(item);
        }

        public string[] GetNamesArray()
        {
            return this.Select(f => f.LocalName).ToArray();
        }
    }
}
