using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Справочник действующих веществ.
    /// </summary>
    [DisplayNameEx("Действующие вещества")]
    public class SUBSTANCE_BL : BusinessLogicBase
    {
        private SUBSTANCE_DALC dalc = new SUBSTANCE_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Действующее вещество по его ключу (null, если такого нет).
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            return (DomainObject)dalc.GetObject(itemId);
        }

        /// <summary>
        /// Новое вещество добавляется, существующее обновляется; возвращает его ключ.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public long Save(SUBSTANCE item)
        {
            if (item.ID_SUBSTANCE == 0)
                return ((SUBSTANCE)dalc.Insert(item)).ID_SUBSTANCE;
            dalc.Update(item);
            return item.ID_SUBSTANCE;
        }

        /// <summary>
        /// Помечает вещество удалённым (deleting = true) или восстанавливает его (false).
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }
    }
}
