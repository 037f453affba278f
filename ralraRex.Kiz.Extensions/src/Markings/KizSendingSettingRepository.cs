using System.Collections.Generic;
using System.Data;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Чтение настройки отправки КИЗ из базы.
    /// </summary>
    public class KizSendingSettingRepository
    {
        /// <summary>
        /// Дерево видов настройки: первый набор - узлы (<see cref="KizSendingSettingTree"/>), второй - элементы
        /// (<see cref="KizSendingSettingBase"/>); связь - столбцы ID и ID_PARENT.
        /// </summary>
        public IEnumerable<DataRowEntity> TreeList()
        {
            return Kz.DB.SP("USP_KIZ_SENDING_SETTING_TREE")
                .ReturnTypes(typeof(KizSendingSettingTree), typeof(KizSendingSettingBase))
                .Execute();
        }

        /// <summary>
        /// Наименования элементов настройки, переданной в XML.
        /// </summary>
        public IEnumerable<DataRowEntity> NameList(string xml)
        {
            return Kz.DB.SP("USP_KIZ_SENDING_SETTING_NAMES")
                .Param("@X", xml, SqlDbType.NVarChar)
                .ReturnTypes(typeof(KizSendingSettingBase))
                .Execute();
        }
    }
}
