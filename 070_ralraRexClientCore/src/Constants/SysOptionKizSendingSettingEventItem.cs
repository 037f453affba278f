using System;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Узел дерева настройки отправки КИЗ: вид (ветка метаданных) или сама запись настройки.
    /// </summary>
    public class SysOptionKizSendingSettingEventItem
    {
        public SysOptionKizSendingSettingEventItem(bool isMetaTree, Guid id, string name)
        {
            IsMetaTree = isMetaTree;
            Id = id;
            Name = name;
        }

        /// <summary>Ветка дерева видов (true) или запись настройки (false).</summary>
        public bool IsMetaTree { get; private set; }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        /// <summary>Единственный узел на своём уровне: заменяет соседей при добавлении.</summary>
        public bool IsOne { get; set; }
    }
}
