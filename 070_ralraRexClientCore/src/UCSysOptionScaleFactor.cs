/*
 * Edits the scale factor system option with a track bar from 100 to 200 percent and stores the
 * choice as a fraction. Object2Control loads the saved fraction into the track bar and only
 * afterwards subscribes to its value changes. Each later change updates the cached option. A
 * background task then visits every open form and, through PerformSafely, rescales its grid
 * controls, data grid views and tree views.
 */
using ralraRex.BusinessObjects;
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.MetaData.Cache;
using DevExpress.XtraGrid;
using ralraRex.MetaData.Extensions.UI;
using ralraRex.MetaData.Extensions;
using System.Threading.Tasks;
namespace ralraRex.Client.Core
{
    /// <summary>
    /// Редактор системной опции "Масштабирование"
    /// </summary>
    public partial class UCSysOptionScaleFactor : XtraUserControl, ISysOptionEditor
    {
        private const string key = "SCALE_FACTOR";
        /// <summary>
        /// Holds the last applied factor. The change handler reads it as the previous factor before
        /// overwriting it.
        /// </summary>
        private float scaleFactorCurrent;
        public UCSysOptionScaleFactor()
        {
            InitializeComponent();
            SysOptionCached.GetValue(key, true);
        }
        #region ISysOptionEditor Members
        public UserControl Control => this;
        public Exception ValidateValues()
        {
            return null;
        }
        /// <summary>
        /// Перенести данные из компонентов в сущность для их сохранения
        /// </summary>
        /// <param name="item">Перезаписываемая сущность с данными для сохранения</param>
        public void Control2Object(SYS_OPTION item)
        {
            var scaleFactor = getScaleFactor();
            item.VALUE = scaleFactor.ToString();
        }
        /// <summary>
        /// Converts the track bar percentage to a fraction: an EditValue of 125 gives 1.25, which
        /// Control2Object stores as text.
        /// </summary>
        private float getScaleFactor() => ((float)Convert.ChangeType(trackBarControlScaleFactor.EditValue, typeof(float))) / 100;
        /// <summary>
        /// Перенести данные из сущности в компоненты для их отображения
        /// </summary>
        /// <param name="item">Сущность с данными для отображения</param>
        public void Object2Control(SYS_OPTION item)
        {
            if (!string.IsNullOrWhiteSpace(item.VALUE))
            {
                // Example: a saved "1.5" puts the track bar at 150. A blank or unparsable value
                // leaves both the track bar and scaleFactorCurrent unchanged.
                if (float.TryParse(item.VALUE, out float val))
                {
                    scaleFactorCurrent = val;
                    trackBarControlScaleFactor.EditValue = scaleFactorCurrent * 100;
                }
            }
            trackBarControlScaleFactor.EditValueChanged += TrackBarControlScaleFactor_EditValueChanged;
        }
        private void TrackBarControlScaleFactor_EditValueChanged(object sender, EventArgs e)
        {
            // The previous factor must be captured before the new one is read, because tree views
            // are rescaled from the old factor to the new. Grids take only the new factor.
            var scaleFactorPrev = scaleFactorCurrent;
            scaleFactorCurrent = getScaleFactor();
            SysOptionCached.UpdateValue(key, scaleFactorCurrent.ToString());
            Task.Factory.StartNew(() =>
            {
                foreach (var formObj in Application.OpenForms)
                {
                    var formControl = (Control)formObj;
                    formControl.PerformSafely(() =>
                    {
                        // обработка всех контролов
                        void action(Control ctrl)
                        {
                            if (ctrl is GridControl gridControl)
                            {
                                gridControl.ApplyScale(scaleFactorCurrent);
                                return;
                            }
                            if (ctrl is DataGridView dataGridView)
                            {
                                dataGridView.ApplyScale(scaleFactorCurrent);
                                return;
                            }
                            if (ctrl is TreeView treeView)
                            {
                                treeView.ApplyScale(scaleFactorPrev, scaleFactorCurrent);
                                return;
                            }
                        }
                        // The action handles each control as at most one of the three types and
                        // ignores every other control.
                        formControl.ProcessAllControls(action);
                    });
                }
            });

        }
        #endregion
    }
}
