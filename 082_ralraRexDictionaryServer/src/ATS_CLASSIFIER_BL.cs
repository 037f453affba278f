/*
 * Business logic for ATS classifier groups, which form a tree through IdParent and Level. Insert
 * derives each new group's level from its stored parent and then hands the group to
 * ATS_CLASSIFIER_DALC. Delete and Restore toggle a soft-delete mark. Each first loads the group
 * and checks DateDeleted, so the mark only flips in the expected direction. Import and its
 * existence check pass the XML document straight to the DALC.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Классификатор АТС. Бизнес-логика
    /// Базовая версия
    /// </summary>
    public class ATS_CLASSIFIER_BL : BusinessLogicBase
    {
        private ATS_CLASSIFIER_DALC dalc = new ATS_CLASSIFIER_DALC();

        /// <summary>
        /// Главная обработка данных в данном плагине
        /// </summary>
        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Метод выборки одного объекта
        /// </summary>
        public ATS_CLASSIFIER Load(long idClassifierGroup)
        {
            return dalc.Load(idClassifierGroup);
        }

        /// <summary>
        /// Вставка объекта
        /// </summary>
        public ATS_CLASSIFIER Insert(ATS_CLASSIFIER classifierGroup)
        {
            // The level is one deeper than the parent's. A root group (IdParent 0) gets 1, and a
            // child of a level-2 group gets 3. The result is cast to byte, so the depth has to fit
            // in a byte.
            if (classifierGroup.IdParent != 0)
            {
                // Обновление "уровня"
                ATS_CLASSIFIER parentClassifierGroup = Load(classifierGroup.IdParent);
                classifierGroup.Level = (byte) (parentClassifierGroup.Level + 1);
            }
            else
            {
                classifierGroup.Level = 1;
            }
            return (ATS_CLASSIFIER) dalc.Insert(classifierGroup);
        }
       

        #region Реализация абстрактного интерфейса

        public override DomainObject Insert(DomainObject aDomainObject)
        {
            // Only ATS_CLASSIFIER instances are accepted, so the generic entry point cannot bypass
            // the level calculation. Any other type raises ArgumentException.
            if (aDomainObject is ATS_CLASSIFIER)
            {
                return Insert((ATS_CLASSIFIER)aDomainObject);
            }
            else
            {
                throw new ArgumentException("Must be a ATS_CLASSIFIER object", "aDomainObject");
            }
        }

        public override void Update(DomainObject aDomainObject)
        {
            // Updates pass straight through and Level is not recalculated. Changing IdParent here
            // leaves the stored level as it was.
            dalc.Update(aDomainObject);
        }

        public override void Delete(long idClassifierGroup)
        {
            ATS_CLASSIFIER classifierGroup = Load(idClassifierGroup);
            if (classifierGroup == null)
            {
                throw new Exception("Группа не найдена.");
            }
            // DateTime.MinValue means the group is not marked. Any other value is the deletion
            // mark, so deleting twice is refused.
            if (classifierGroup.DateDeleted != DateTime.MinValue)
            {
                throw new Exception("Группа уже была помечена как удаленная.");
            }
            dalc.DeleteMarkGroup(idClassifierGroup);
        }

        /// <summary>
        /// Восстановление группы
        /// </summary>
        /// <param name="idClassifierGroup">ИД группы</param>
        public void Restore(long idClassifierGroup)
        {
            ATS_CLASSIFIER classifierGroup = Load(idClassifierGroup);
            if (classifierGroup == null)
            {
                throw new Exception("Группа не найдена.");
            }
            // This is the reverse of the Delete check: only a group carrying a deletion mark can
            // be restored.
            if (classifierGroup.DateDeleted == DateTime.MinValue)
            {
                throw new Exception("Группа должна быть помечена как удаленная.");
            }
            dalc.RestoreGroup(idClassifierGroup);
        }

        /// <summary>
        /// Импорт классификатора
        /// </summary>
        /// <param name="classifier">XML-документ с классификатором</param>
        [Transactional]
        public void ImportClassifier(XmlDocument classifier)
        {
            // The method carries the Transactional attribute. The work itself is a single
            // stored-procedure call in the DALC.
            dalc.ImportClassifier(classifier);
        }

        /// <summary>
        /// Проверка наличия групп, которые предполагается импортировать
        /// </summary>
        /// <param name="classifier">XML-документ с классификатором</param>
        public bool CheckImportingGroupsExist(XmlDocument classifier)
        {
            // Returns the procedure's @exists output flag, so callers can learn before
            // ImportClassifier whether groups from the document are already present.
            return dalc.CheckImportingGroupsExist(classifier);
        }

        #endregion
    }
}
