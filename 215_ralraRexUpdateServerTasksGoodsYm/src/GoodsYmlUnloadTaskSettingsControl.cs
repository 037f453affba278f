/*
 * Edits the export task's access point and remote file name in a settings object passed in through
 * LoadSettings. The combo box is filled once with FTP access points, either on the control's Load
 * event or on the first LoadSettings call, whichever comes first. Changing the selection writes
 * the chosen id into the settings immediately and raises ControlDataChanged. SaveSettings copies
 * both the id and the typed name. The selection handler writes into _settings, so it relies on
 * LoadSettings having set it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.UpdateServer.Tasks.GoodsYmlUnload
{
    /// <summary>
    /// Контрол для редактирования настроек задачи создания файла выгрузки номенклатуры
    /// </summary>
    public partial class GoodsYmlUnloadTaskSettingsControl : UserControl, ITaskSettingsEditor
    {
        private GoodsYmlUnloadTaskSettings _settings;
        /// <summary>
        /// Mirrors the combo box SelectedIndex, with -1 meaning nothing is selected, in which case
        /// GetCurrentAccessPointId returns 0.
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// Конструктор контрола для редактирования настроек задачи выгрузки номенклатуры
        /// </summary>
        public GoodsYmlUnloadTaskSettingsControl()
        {
            InitializeComponent();

            _currentIndex = -1;
        }

        /// <summary>
        /// Событие "Данные регистрация изменена"
        /// </summary>
        public event EventHandler ControlDataChanged;

        /// <summary>
        /// Загрузить настройки
        /// </summary>
        /// <param name="settings">Настройки задачи выгрузки номенклатуры</param>
        public void LoadSettings(ITaskSettings settings)
        {
            if (AccessPointBox.Items.Count == 0)
            {
                FillAccessPointsList();
            }

            // The argument must be a GoodsYmlUnloadTaskSettings, because the cast result is used
            // without a null check.
            _settings = settings as GoodsYmlUnloadTaskSettings;
            // An id of 0 is treated as unset. If no list item matches the id, the current
            // selection is left as it is. Setting SelectedItem fires SelectedIndexChanged, which
            // writes the id back and raises ControlDataChanged.
            if (_settings.AccessPointId != 0)
            {
                foreach (object item in AccessPointBox.Items)
                {
                    ACCESS_POINT accessPoint = (ACCESS_POINT)item;
                    if (accessPoint.ID_ACCESS_POINT == _settings.AccessPointId)
                    {
                        AccessPointBox.SelectedItem = item;
                        break;
                    }
                }
            }
            RemoteFileNameControl.Text = _settings.RemoteFileName;
        }

        /// <summary>
        /// Сохранить настройки
        /// </summary>
        public void SaveSettings()
        {
            _settings.AccessPointId = GetCurrentAccessPointId();
            // The name is stored exactly as typed. The .yml check and suffix are applied only when
            // the task runs.
            _settings.RemoteFileName = RemoteFileNameControl.Text;
        }

        /// <summary>
        /// Оповещение подписчиков об изменении данных
        /// </summary>
        /// <param name="e">Аргументы</param>
        public virtual void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
            {
                ControlDataChanged(this, e);
            }
        }

        private void GoodsYmlUnloadTaskSettingsControl_Load(object sender, EventArgs e)
        {
            if (AccessPointBox.Items.Count == 0)
            {
                FillAccessPointsList();
            }
        }

        private void AccessPointBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _currentIndex = AccessPointBox.SelectedIndex;
            _settings.AccessPointId = GetCurrentAccessPointId();

            OnControlDataChanged(System.EventArgs.Empty);
        }

        private void FillAccessPointsList()
        {
            AccessPointBox.Items.Clear();

            ACCESS_POINT_BL bl = new ACCESS_POINT_BL();
            // Only access points whose ACTIVE_PROTOCOL equals "FTP" exactly are offered.
            var points = from p in bl.List()
                         where p.ACTIVE_PROTOCOL ==
                                  "FTP"
                         select p;
            foreach (var point in points)
            {
                AccessPointBox.Items.Add(point);
            }           
        }

        private long GetCurrentAccessPointId()
        {
            long id = 0;
            if (_currentIndex >= 0)
            {
                // Reads the id from the item at the stored index rather than from SelectedItem.
                id = ((ACCESS_POINT)AccessPointBox.Items[_currentIndex]).ID_ACCESS_POINT;
            }
            return id;
        }
    }
}
