/*
 * Shows one promotion read-only: its SUBSTITUTES on one tab and its ADDITIONS on another, each in
 * a grid. The constructor builds the whole layout in code. InitForm loads the promotion for the
 * grid controller's current row through PROMOTION_BL and binds the two collections to the grids.
 * There is no save path; the only button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects.Promotion;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Actions.Promotion
{
    /// <summary>
    /// Просмотр продвижения: его замены и дополнения, как их загружает PROMOTION_BL.
    /// </summary>
    public class PromotionForm : Form
    {
        /// <summary>
        /// Both grids come from the same factory, so they share the read-only settings.
        /// </summary>
        private readonly DataGridView gridSubstitutes = NewGrid();
        private readonly DataGridView gridAdditions = NewGrid();

        public PromotionForm()
        {
            Text = "Продвижение";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPage("Замены"));
            tabs.TabPages.Add(new TabPage("Дополнения"));
            tabs.TabPages[0].Controls.Add(gridSubstitutes);
            tabs.TabPages[1].Controls.Add(gridAdditions);
            // The button returns Cancel, and being CancelButton it also answers Esc.
            var bClose = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            // tabs is added before the bottom-docked button. The button therefore claims its strip
            // first and the Fill-docked tabs take the rest.
            Controls.Add(tabs);
            Controls.Add(bClose);
            CancelButton = bClose;
        }

        private static DataGridView NewGrid()
        {
            // Read-only, with no new-row line and no row headers, so the grids only display the
            // bound lists.
            return new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
        }

        /// <summary>
        /// Загружает продвижение выбранной строки; форма только показывает его.
        /// </summary>
        public void InitForm(IGridController gridController, EEditMode editMode)
        {
            var bl = (PROMOTION_BL)BLProvider.Instance.GetBL(typeof(PROMOTION_BL));
            // RowId identifies the selected row in the calling grid. The loaded object is cast to
            // PROMOTION.
            var promotion = (PROMOTION)bl.Load(gridController.RowId());
            gridSubstitutes.DataSource = promotion.SUBSTITUTES;
            gridAdditions.DataSource = promotion.ADDITIONS;
        }
    }
}
