using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    /// <summary>
    ///     <para>
    ///         Массив контролей документов от импортных поставщиков<br />
    ///         Аналог таблицы SUPPLIER_DATA_CHECKS в БД системы
    ///     </para>
    /// </summary>
    [Obsolete("Вырожденный класс из списка SUPPLIER_DATA_CHECK и кэша. Класс никак с ними не работает, только публикует два свойства.")]
    public class SUPPLIER_DATA_CHECKS : IBusinessObject
    {
        /// <summary>
        /// The list is exposed by reference, so callers can change it directly.
        /// </summary>
        private readonly List<SUPPLIER_DATA_CHECK> _items = new List<SUPPLIER_DATA_CHECK>();

        /// <summary>
        /// Иинициализирует новый экземпляр класса SUPPLIER_DATA_CHECKS
        /// </summary>
        /// <param name="cache">Кэш</param>
        public SUPPLIER_DATA_CHECKS(IEntityCache cache)
        {
            if (cache == null) throw new ArgumentNullException("cache");
            Cache = cache;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса SUPPLIER_DATA_CHECKS. Устанавливает кэш по умолчанию.
        /// </summary>
        public SUPPLIER_DATA_CHECKS()
        {
            // This constructor creates a fresh cache instead of accepting a null one.
            Cache = new EntityCache();
        }

        /// <summary>
        /// Уникальный идентификатор записи из таблицы SUPPLIER_DATA_CHECKS. Всегда равен System.Guid.Empty
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Возвращает порядковый номер записи как в таблице SUPPLIER_DATA_CHECKS. Всегда равен единице.
        /// </summary>
        public long RowId
        {
            get { return 1; }
        }

        /// <summary>
        /// Возвращает текстовое представление RowId. Всегда равен System.String.Empty.
        /// </summary>
        public string RowText
        {
            get { return string.Empty; }
        }

        public List<SUPPLIER_DATA_CHECK> Items
        {
            get { return _items; }
        }

        /// <summary>
        ///     Получает контрол по его типу
        /// </summary>
        /// <param name="check">Тип контрола</param>
        /// <returns>Контрол</returns>
        public SUPPLIER_DATA_CHECK this[TypeSupplierDataCheck check]
        {
            get
            {
                var desc = new SupplierDataCheckDescription(check);
                // The comparison ignores case. Only the first match is returned, or null if none.
                // An item with a null MNEMOCODE throws a NullReferenceException here.
                return _items.Find(c => c.MNEMOCODE.Equals(desc.Mnemocode, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Кэш
        /// </summary>
        [IgnoreCopy]
        public IEntityCache Cache { get; private set; }
    }
}
