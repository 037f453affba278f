using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Кнопка действий журнала документов (например, печатных форм) прямо в форме документа:
    /// показывает меню действий таблицы журнала Mnemocode из группы ActionsMnemocode (код кнопки
    /// или начало мнемокода действия) и выполняет выбранное над строкой документа. Перед
    /// выполнением поднимается ActionExcecuting (можно отменить или дописать в строку значения).
    /// </summary>
    public class ActionsButton : Button
    {
        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        private IGridController gridController;
        private IWin32Window owner;

        public ActionsButton()
        {
            ActionsMnemocode = "ACTIONS";
        }

        /// <summary>Код формы плагина журнала, чьи действия показывает кнопка.</summary>
        public string Mnemocode { get; set; }

        /// <summary>Группа действий: код их кнопки или начало их мнемокода.</summary>
        public string ActionsMnemocode { get; set; }

        public event CancelActionEventHandler ActionExcecuting;

        /// <summary>
        /// Таблица журнала, текущая строка которой - документ, и окно-владелец действий.
        /// </summary>
        public void Init(IGridController gridController, IWin32Window owner)
        {
            this.gridController = gridController;
            this.owner = owner;
        }

        /// <summary>
        /// Действия группы из описания журнала.
        /// </summary>
        public List<MetaActionPluginGrid> GetActions()
        {
            if (string.IsNullOrEmpty(Mnemocode))
                return new List<MetaActionPluginGrid>();
            MetaPlugin plugin = AppManager.LoadPlugin(Mnemocode);
            return plugin.MetaGrids
                .SelectMany(g => g.MetaActionGrid)
                .Where(a => a.Visible && InGroup(a))
                .ToList();
        }

        private bool InGroup(MetaActionPluginGrid action)
        {
            if (string.IsNullOrEmpty(ActionsMnemocode))
                return true;
            return string.Equals(action.ButtonCode, ActionsMnemocode, StringComparison.OrdinalIgnoreCase)
                   || (action.Mnemocode ?? string.Empty).StartsWith(ActionsMnemocode, StringComparison.OrdinalIgnoreCase);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            menu.Items.Clear();
            foreach (MetaActionPluginGrid action in GetActions())
            {
                MetaActionPluginGrid current = action;
                menu.Items.Add(string.IsNullOrEmpty(action.Text) ? action.ToString() : action.Text, null, delegate { Execute(current); });
            }
            if (menu.Items.Count == 0)
                menu.Items.Add(new ToolStripMenuItem("Нет действий") { Enabled = false });
            menu.Show(this, 0, Height);
        }

        /// <summary>
        /// Выполняет действие над строкой документа; false - отменено или не разрешено.
        /// </summary>
        public bool Execute(MetaActionPluginGrid action)
        {
            if (gridController == null)
                throw new InvalidOperationException("Кнопка действий не привязана к журналу (Init)");
            DataRow row = gridController.SelectedRow();
            CancelActionEventArgs args = new CancelActionEventArgs(row);
            if (ActionExcecuting != null)
                ActionExcecuting(this, args);
            if (args.Cancel)
                return false;
            IPluginGridAction pluginAction = MetaNetType.CreateInstance(action.NetType) as IPluginGridAction;
            if (pluginAction == null || !pluginAction.IsEnabled(gridController, row))
                return false;
            pluginAction.Execute(gridController, row);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                menu.Dispose();
            base.Dispose(disposing);
        }
    }
}
