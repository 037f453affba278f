/*
 * Shows a saved cash cheque read-only. Object2Control casts the edited object to _CHEQUE and fills
 * a three-line header label, a one-line payment label and a grid bound to the cheque's ITEMS. The
 * other IBaseFormMethods members leave the object alone: Control2Object copies nothing back,
 * ValidateObject always passes, and SetControlsState keeps the inherited save button off.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Cheque.Client
{
    /// <summary>
    /// Просмотр кассового чека: шапка (номер, дата, состояние, вид, суммы, касса и смена), оплата
    /// и строки чека. Чек здесь не правится.
    /// </summary>
    public class ChequeForm : BaseForm, IBaseFormMethods
    {
        private readonly Label lblHeader = new Label();
        private readonly Label lblPayment = new Label();
        private readonly DataGridView gridItems = new DataGridView();

        public ChequeForm()
        {
            Text = "Кассовый чек";
            ClientSize = new Size(760, 480);
            lblHeader.Dock = DockStyle.Top;
            lblHeader.Height = 60;
            lblHeader.Padding = new Padding(6);
            lblPayment.Dock = DockStyle.Top;
            lblPayment.Height = 24;
            lblPayment.Padding = new Padding(6, 2, 6, 2);
            gridItems.Dock = DockStyle.Fill;
            gridItems.ReadOnly = true;
            gridItems.AllowUserToAddRows = false;
            gridItems.AllowUserToDeleteRows = false;
            gridItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // WinForms docks controls from the back of the z-order to the front. lblHeader, added
            // last, takes the top edge first and lblPayment sits below it. The grid is brought to
            // the front so it docks last and fills only the space that remains.
            Controls.Add(gridItems);
            Controls.Add(lblPayment);
            Controls.Add(lblHeader);
            gridItems.BringToFront();
        }

        public string DocumentType
        {
            get { return "Кассовый чек"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // Any object that is not a _CHEQUE throws InvalidCastException here. The N2 fields
            // show two decimals with the current culture's separators, and a null CHEQUE_PAYMENT
            // leaves the payment line blank.
            var cheque = (_CHEQUE)editObject;
            lblHeader.Text = string.Format("Чек № {0} от {1:dd.MM.yyyy HH:mm}, {2}, состояние {3}\r\nСумма {4:N2}, скидка {5:N2}\r\nКасса {6}, смена {7}",
                cheque.MNEMOCODE, cheque.DATE_CHEQUE, cheque.CHEQUE_TYPE, cheque.DOCUMENT_STATE,
                cheque.SUMM, cheque.SUM_DISCOUNT, cheque.NUMBER_CASH_REGISTER, cheque.CASH_SESSION);
            CHEQUE_PAYMENT payment = cheque.CHEQUE_PAYMENT;
            lblPayment.Text = payment == null
                ? string.Empty
                : string.Format("Оплата: {0} {1:N2} {2}", payment.TYPE_PAYMENT, payment.SUMM, payment.CARD_NUMBER);
            // The grid shows whatever ITEMS holds; with AllCells sizing, each column widens to its
            // longest value.
            gridItems.DataSource = cheque.ITEMS;
        }

        public void Control2Object(IBusinessObject editObject)
        {
        }

        public void SetControlsState(bool canModify)
        {
            bSave.Enabled = false;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }
    }
}
