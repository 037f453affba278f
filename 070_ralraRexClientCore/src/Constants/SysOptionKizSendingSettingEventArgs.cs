using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Событие дерева настройки отправки КИЗ: узел (Id) с родителем (ParentId) и путём к нему,
    /// либо константа (SysOption) при загрузке и сохранении; обработчик возвращает узлы в Items.
    /// </summary>
    public class SysOptionKizSendingSettingEventArgs : EventArgs
    {
        private IEnumerable<SysOptionKizSendingSettingEventItem> items = Enumerable.Empty<SysOptionKizSendingSettingEventItem>();

        public SysOptionKizSendingSettingEventArgs(Guid parentId, Guid id)
        {
            ParentId = parentId;
            Id = id;
        }

        public SysOptionKizSendingSettingEventArgs(SYS_OPTION sysOption)
        {
            SysOption = sysOption;
        }

        public Guid ParentId { get; private set; }

        public Guid Id { get; private set; }

        /// <summary>Путь от корня до узла: пары (ветка вида, запись настройки).</summary>
        public IEnumerable<Tuple<Guid, Guid>> Path { get; set; }

        public SYS_OPTION SysOption { get; private set; }

        /// <summary>Узлы, которые вернул обработчик; пусто, если он ничего не вернул.</summary>
        public IEnumerable<SysOptionKizSendingSettingEventItem> Items
        {
            get { return items; }
            set { items = value ?? Enumerable.Empty<SysOptionKizSendingSettingEventItem>(); }
        }
    }
}
