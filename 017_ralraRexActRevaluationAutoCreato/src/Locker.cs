using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ActRevaluationAutoCreator
{
    /// <summary>
    /// Класс, осуществляющий блокировку ресурса (например, документа, приложения, справочника и т.д.) 
    /// </summary>
    public class Locker : BaseObjectController
    {
        #region Поля

        /// <summary>
        /// Код ресурса для Locker'а
        /// </summary>
        private string _lockResourceCode;
        #endregion

        #region Конструктор

        /// <param name="lockResourseCode">код ресурса: например, ACT_REV_ACREATOR или WB_ARR</param>
        /// <param name="lockedState">true - объект заблокирован до создания инстанса Locker'а
        ///                         false - объект помечен, как открытый, пока не будет выполнен метод Lock</param>
        public Locker(string lockResourseCode, bool lockedState = false)
            : base(null)
        {
            // The code is kept only to label lock and unlock log lines and is passed to the base
            // class through LockResourceCode; nothing here checks it.
            _lockResourceCode = lockResourseCode;
            // With lockedState set, the object counts as already locked by this process, so Unlock
            // can release a lock taken by an earlier run or another controller instance.
            if (lockedState)
                lockState = LockState.Locked;
        }
        #endregion Конструктор

        #region Overrides of BaseObjectController

        /// <summary>
        /// Всегда true
        /// </summary>
        public override bool Lockable
        {
            // The base class presumably acts on Lock and Unlock only when Lockable is true;
            // returning false would turn both public wrappers into no-ops.
            get { return true; }
        }

        /// <summary>
        /// Код ресурса
        /// </summary>
        public override string LockResourceCode
        {
            get { return _lockResourceCode; }
        }

        /// <summary>
        /// Блокировка. Становится публичным методом
        /// </summary>
        /// <param name="item">DataRowItem</param>
        public void Lock(DataRowItem item)
        {
            // The wrapper only raises the visibility of the base method; any exception from the
            // base, including one for a lock held elsewhere, reaches the caller.
            base.Lock(item);
        }
        /// <summary>
        /// Разблокировка. Становится публичным методом
        /// </summary>
        /// <param name="item">DataRowItem</param>
        public void Unlock(DataRowItem item)
        {
            base.Unlock(item);
        }

        /// <summary>
        /// Может редактировать объект. Всегда true
        /// </summary>
        /// <param name="editObject">object</param>
        /// <returns>true</returns>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // No business object is ever edited through this controller, so permission checks have
            // nothing to restrict.
            return true;
        }
        /// <summary>
        /// Навигация всегда отключена. Всегда false
        /// </summary>
        public override bool CanNavigate
        {
            get { return false; }
        }

        /// <summary>
        /// Отсутствует форма редактирования. Всегда null
        /// </summary>
        public override BaseForm EditForm
        {
            get { return null; }
        }

        /// <summary>
        /// Загрузка не осуществляется. Всегда null
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // The locker has no data of its own, so callers must not expect an object from Load.
            return null;
        }

        /// <summary>
        /// Сохранение не осуществляется
        /// </summary>
        public override void Save(IBusinessObject item)
        {
        }
        #endregion Overrides of BaseObjectController

        #region LockState publicly

        /// <summary>
        /// Определяет, кто установил блокировку: current process, other or no lock exists
        /// </summary>
        public LockStateLocker GetLockStateLocker()
        {
            // Unlocked and any unknown state both map to None, so callers can only tell "locked by
            // us", "locked by someone else" and "not locked".
            switch (this.lockState)
            {
                case LockState.Locked:
                    return LockStateLocker.Locked;
                // LockedBefore is how the base reports a lock held by someone else; LockApp relies
                // on it to detect a second run.
                case LockState.LockedBefore:
                    return LockStateLocker.LockedBefore;
                case LockState.Unlocked:
                    return LockStateLocker.None;
                default:
                    return LockStateLocker.None;
            }
        }

        /// <summary>
        /// что установило блокировку (Locker?): 
        /// Locked - блокировка Locker'а
        /// LockedBefore - блокировка какого-то другого метода
        /// None - блокировки нет
        /// </summary>
        public enum LockStateLocker
        {
            Locked,
            LockedBefore,
            None
        }
        #endregion LockState publicly
    }
}
