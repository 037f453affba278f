using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Предупреждение перед печатью чека по рецепту: рецепт и сумма к оплате. "Эквайринг" —
    /// DialogResult.OK (оплата рецепта по эквайрингу), "Наличные" — Yes, "Отменить рецепт" — No.
    /// </summary>
    public class FrmWarningPrintCheque : Form
    {
        public FrmWarningPrintCheque(RECIPE recipe)
        {
            Text = "Печать чека по рецепту";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            ClientSize = new Size(420, 110);

            string text = recipe == null
                ? "Будет напечатан чек по рецепту."
                : string.Format("Будет напечатан чек по рецепту {0}.\r\nСумма к оплате: {1:0.00}", recipe.DOC_NUM, recipe.SUM_SK);
            Label label = new Label { Location = new Point(12, 12), Size = new Size(396, 50), Text = text + "\r\nВыберите способ оплаты." };
            Button acquiring = new Button { Text = "Эквайринг", Location = new Point(12, 72), Size = new Size(120, 26), DialogResult = DialogResult.OK };
            Button cash = new Button { Text = "Наличные", Location = new Point(150, 72), Size = new Size(120, 26), DialogResult = DialogResult.Yes };
            Button cancel = new Button { Text = "Отменить рецепт", Location = new Point(288, 72), Size = new Size(120, 26), DialogResult = DialogResult.No };
            Controls.AddRange(new Control[] { label, acquiring, cash, cancel });
            AcceptButton = cash;
        }
    }
}
