using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Узел дерева видов настройки отправки КИЗ: наименование, тип, создающий элементы (NEW), тип,
    /// загружающий вложенные элементы (LIST), вложенные узлы и элементы настройки этого вида.
    /// </summary>
    public class KizSendingSettingTree
    {
        public KizSendingSettingTree()
        {
            Items = new List<KizSendingSettingTree>();
            Entities = new List<KizSendingSettingBase>();
        }

        public Guid GUID { get; set; }

        public string NAME { get; set; }

        /// <summary>Полное имя типа, создающего элементы узла.</summary>
        public string NEW { get; set; }

        /// <summary>Полное имя типа, загружающего вложенные элементы.</summary>
        public string LIST { get; set; }

        public List<KizSendingSettingTree> Items { get; private set; }

        public List<KizSendingSettingBase> Entities { get; private set; }

        /// <summary>
        /// Шаг по пути настройки: в узле <paramref name="current"/> найти элемент <paramref name="entityId"/>
        /// вида, заданного вложенным узлом <paramref name="nodeId"/>. Возвращает элемент (null - не найден),
        /// вложенный узел и список узла <paramref name="current"/>, в котором лежат элементы этого вида.
        /// </summary>
        public object FindEntity(object current, Guid nodeId, Guid entityId, out KizSendingSettingTree node, out IList list)
        {
            node = Items.FirstOrDefault(x => x.GUID == nodeId);
            list = null;

            var container = current as KizSendingSettingContainer;
            if (container == null)
                return null;

            var itemType = node == null ? null : ItemType(node);
            if (itemType != null)
                list = container.ListOf(itemType);

            if (list == null)
                list = container.Lists().FirstOrDefault(x => x.Cast<KizSendingSettingBase>().Any(y => y.Id == entityId));

            return list == null ? null : list.Cast<KizSendingSettingBase>().FirstOrDefault(x => x.Id == entityId);
        }

        /// <summary>
        /// Вид элементов узла: аргумент базового обобщенного типа, создающего элементы (NEW).
        /// </summary>
        static Type ItemType(KizSendingSettingTree node)
        {
            var creator = Kz.Ext.ResolveType(node.NEW);
            for (var type = creator; type != null; type = type.BaseType)
            {
                if (!type.IsGenericType)
                    continue;

                var argument = type.GetGenericArguments().FirstOrDefault(x => typeof(KizSendingSettingBase).IsAssignableFrom(x));
                if (argument != null)
                    return argument;
            }
            return null;
        }

        public override string ToString()
        {
            return NAME;
        }
    }
}
