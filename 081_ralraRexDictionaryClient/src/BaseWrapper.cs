using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Обертка плагина-справочника для выбора записи: форма плагина с кодом PluginCode
    /// открывается диалогом выбора, выбранная строка главной таблицы - SelectedMasterId.
    /// </summary>
    public abstract class BaseWrapper : IDisposable
    {
        /// <summary>
        /// Форма плагина
        /// </summary>
        protected PluginFormView pluginControl;

        private long selectedMasterId;

        protected BaseWrapper()
        {
            pluginControl = AppManager.GetPluginView(PluginCode);
            // Заданная до показа запись выделяется, когда форма загрузила данные.
            pluginControl.Shown += (sender, e) =>
            {
                GridController grid = pluginControl.Grid(0);
                if (selectedMasterId != 0 && grid != null)
                    grid.SelectRowById(selectedMasterId);
            };
            pluginControl.Selected += (sender, e) =>
            {
                EventHandler selected = Selected;
                if (selected != null)
                    selected(this, e);
            };
        }

        /// <summary>
        /// код плагина-справочника в таблице UPL_META_PLUGIN
        /// </summary>
        protected abstract string PluginCode { get; }

        /// <summary>
        /// Форма плагина
        /// </summary>
        protected PluginFormView PluginControl
        {
            get { return pluginControl; }
        }

        /// <summary>
        /// Заголовок формы плагина
        /// </summary>
        public string PluginCaption
        {
            get { return pluginControl.Text; }
            set { pluginControl.Text = value; }
        }

        /// <summary>
        /// ID выбранной записи главной таблицы; до выбора - заданное значение
        /// </summary>
        public long SelectedMasterId
        {
            get
            {
                if (pluginControl.SelectResult)
                    return GetGridSelectedId(0);
                return selectedMasterId;
            }
            set { selectedMasterId = value; }
        }

        /// <summary>
        /// Пользователь выбрал записи (и в закрепленной форме - при каждом выборе)
        /// </summary>
        public event EventHandler Selected;

        /// <summary>
        /// ID выбранной записи таблицы с индексом gridIndex; 0 - таблицы нет или запись не выбрана
        /// </summary>
        protected long GetGridSelectedId(int gridIndex)
        {
            GridController grid = pluginControl.Grid(gridIndex);
            return grid == null ? 0 : grid.RowId();
        }

        /// <summary>
        /// Текст выбранной записи таблицы grid; пустая строка - таблицы нет или запись не выбрана
        /// </summary>
        protected string GetGridSelectedText(GridController grid)
        {
            return grid == null ? string.Empty : grid.RowText() ?? string.Empty;
        }

        /// <summary>
        /// Вывод справочника на экран для осуществления выбора
        /// </summary>
        /// <returns>результат выбора пользователя: OK или Cancel</returns>
        public virtual EChooseResult Show()
        {
            pluginControl.Show(ESelectMode.Multi);
            return pluginControl.SelectResult ? EChooseResult.OK : EChooseResult.Cancel;
        }

        public void Dispose()
        {
            pluginControl.Dispose();
        }
    }
}
