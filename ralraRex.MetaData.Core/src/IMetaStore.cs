using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Хранилище объектов метаданных.
    /// </summary>
    public interface IMetaStore
    {
        /// <summary>
        /// Объект с идентификатором id, прочитанный как объект типа type.
        /// </summary>
        object Load(string id, Type type);

        /// <summary>
        /// Объекты вида metaType (без содержимого: идентификатор, код, название, вид).
        /// </summary>
        List<MetaTypedObject> LoadList(EMetaType metaType);

        void Save(MetaTypedObject metaObject);

        void Delete(string id);
    }
}
