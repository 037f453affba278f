using System;
using System.Collections;
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using System.Collections.Generic;
using System.Data;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Класс-бизнес-логики по сущности "Единицы измерения" ("Ед. изм.")
    /// </summary>
    [SecurityPluginBaseWrapper(typeof (UNIT_BL))]
    [DisplayNameEx("Единицы измерения")]
    public class UNIT_BL : BusinessLogicBase, IDictionaryBL
    {
        private UNIT_DALC dalc = new UNIT_DALC();
        /// <summary>
        /// Конструктор
        /// </summary>
        public UNIT_BL()
        {
            dalc.useNamedDescriptors = true;
        }
        /// <summary>
        /// Получение списка сущностей "Единицы измерения", удовлетворяющих дополнительному фильтру
        /// </summary>
        /// <param name="filter">Дополнительный фильтр</param>
        /// <returns>Список сущностей "Ед. изм."</returns>
        [OperationSecurityType(OperationSecurityTypes.Select)]
        public ArrayList List(string filter)
        {
            var result = (ArrayList) dalc.List(filter);
            return result;
        }

        /// <summary>
        /// Получение строки грида "Единицы измерения"
        /// </summary>
        /// <param name="itemId">Идентификатор сущности</param>
        /// <returns>Единица измерения</returns>
        [OperationSecurityType(OperationSecurityTypes.Select)]
        public UNIT GetRow(long itemId)
        {
            var list = (ArrayList) dalc.List("ID_UNIT = " + itemId);
            if (list.Count > 0)
            {
                var result = list[0] as UNIT;
                return result;
            }
            return null;
        }

        /// <summary>
        /// Загрузка сущности "Единица измерения" ("Ед. изм.") по её ключу
        /// </summary>
        /// <param name="itemId">ID единицы измерения</param>
        /// <returns>Сущность "Единицы измерения" ("Ед. изм.")</returns>
        [OperationSecurityType(OperationSecurityTypes.Select)]
        public DomainObject Load(long itemId)
        {
            var result = dalc.Load(itemId);
            return result;
        }

        /// <summary>
        /// Удаление сущности "Единица измерения" ("Ед. изм.") 
        /// и всех её подсущностей в БД
        /// </summary>
        /// <param name="itemId">ID единицы измерения</param>
        /// <param name="deleting">Флаг удаления</param>
        [OperationSecurityType(OperationSecurityTypes.Delete)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        /// <summary>
        /// Сохранение сущности "Единица измерения" ("Ед. изм.")
        /// </summary>
        /// <param name="item">Сущность "Единица измерения" ("Ед. изм.")</param>
        /// <returns>ID сущности "Единица измерения" ("Ед. изм.")</returns>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public long Save(UNIT item)
        {
            var result = dalc.Save(0, item);
            return result;
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public IList GetUnitsByGoods(long goodId)
        {
            var ds = new DataService_BL();
            var data = ds.Execute(string.Format("exec USP_GET_UNITS_BY_GOODS {0}", goodId));
            var loader = new SqlLoader<UNIT>();
            return loader.GetList(data.Tables[0]);
        }

        /// <summary>
        /// Получить единицу измерения по её коду.
        /// </summary>
        /// <param name="mnemocode">Код единицы измерения.</param>
        /// <returns>Единица измерения.</returns>
        [OperationSecurityType(OperationSecurityTypes.Select)]
        public UNIT GetUnitByCode(string mnemocode)
        {
            var result = List(string.Format("MNEMOCODE = '{0}'", (mnemocode ?? string.Empty).Replace("'", "''")));
            if (result == null || result.Count == 0)
                throw new Exception(string.Format("Единицы измерения с кодом '{0}' не существует.", mnemocode));
            return (UNIT) result[0];
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }
    }
}
