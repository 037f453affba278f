/*
 * Shows the current user's pharmacist bonuses in a read-only table whose layout comes from the
 * mnemocode given to the constructor. The table is filled only when the owner calls Init with a
 * BONUS_BL. The link merely raises Discount2MarketActBonusesRequest and leaves it to the owner to
 * show the bonuses for promotional goods, and Esc closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Бонусы текущего провизора (BONUS_BL.GetBonusInfo) в таблице с раскладкой mnemocode; ссылка
    /// открывает бонусы за акционные товары (Discount2MarketActBonusesRequest), Esc закрывает.
    /// </summary>
    public class FrmPharmacistBonus : Form
    {
        private readonly ARMTableEditorControl _grid;

        /// <summary>Запрошен список бонусов за продажу акционных товаров.</summary>
        public event EventHandler Discount2MarketActBonusesRequest;

        public FrmPharmacistBonus(string mnemocode)
        {
            Text = "Бонусы провизора";
            StartPosition = FormStartPosition.CenterParent;
            KeyPreview = true;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(600, 360);

            _grid = new ARMTableEditorControl { Mnemocode = mnemocode, Dock = DockStyle.Fill };
            // The grid is read-only, so the cashier can only view the loaded bonuses.
            _grid.DataGridView.ReadOnly = true;

            var link = new LinkLabel { Dock = DockStyle.Bottom, Height = 24, Text = "Бонусы за продажу акционных товаров" };
            // With no subscriber, clicking the link does nothing.
            link.LinkClicked += (s, e) => Discount2MarketActBonusesRequest?.Invoke(this, EventArgs.Empty);

            Controls.Add(_grid);
            Controls.Add(link);
        }

        /// <summary>Загружает бонусы текущего пользователя; ошибка запроса показывается кассиру.</summary>
        public void Init(BONUS_BL bl)
        {
            try
            {
                // Rows are fetched for ArmSecurityManager.CurrentUserId, so the table always
                // belongs to the logged-in user, whatever mnemocode was passed.
                _grid.DataSource = bl.GetBonusInfo(ArmSecurityManager.CurrentUserId);
            }
            catch (Exception ex)
            {
                // On failure the short message and the full exception are logged as two entries.
                // The table keeps its earlier data, which is empty on a first load, and the form
                // stays open.
                ARMLogger.Error("Ошибка при загрузке бонусов провизора");
                ARMLogger.Error(ex.ToString());
                MessageBox.Show(this, "Не удалось загрузить бонусы: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Close works whether the form was shown with Show or with ShowDialog.
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
