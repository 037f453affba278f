/*
 * Composite control that wraps the ucContract picker and shows the picked contract's supplier,
 * period and sum beneath it. Before the picker opens its list, it raises DocDateNeeded so the host
 * can supply the document date. When the value changes, it refreshes the labels and then raises
 * ContractChanged. RemainSum is set by the host and is only displayed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.PurchaseContractRebind;

namespace ralraRex.Contracts.Client.Contract
{
    /// <summary>
    /// Договор документа: выбор договора (по дате документа, которую спрашивает DocDateNeeded) и
    /// сведения о нем - поставщик, срок, сумма и сумма, которую документ переносит на договор
    /// (RemainSum).
    /// </summary>
    public class UCContractInfo : UserControl
    {
        private ucContract ucContract;
        private Label lContract;
        private Label lSupplier;
        private Label lPeriod;
        private Label lSum;
        private Label lRemainSum;
        private decimal remainSum;

        public event EventHandler<DocDateEventArgs> DocDateNeeded;

        public event EventHandler ContractChanged;

        public UCContractInfo()
        {
            // The picker and all labels are created and wired in InitializeComponent, so every
            // member below depends on this call.
            InitializeComponent();
        }

        public Guid IdContract
        {
            get { return ucContract.Guid; }
            // The labels are refreshed here as well as in ucContract_ValueChanged, so setting the
            // id from code always updates them.
            set
            {
                ucContract.Guid = value;
                ShowInfo();
            }
        }

        public CONTRACTS_WITH_GOODS Contract
        {
            get { return ucContract.Contract; }
        }

        public decimal RemainSum
        {
            get { return remainSum; }
            set
            {
                remainSum = value;
                // The value is stored and displayed only. Nothing here compares it with the
                // contract sum.
                lRemainSum.Text = string.Format("Переносится на договор: {0:N2}", value);
            }
        }

        private void ShowInfo()
        {
            CONTRACTS_WITH_GOODS contract = Contract;
            // With no contract picked, all three info labels are cleared.
            lSupplier.Text = contract == null ? string.Empty : "Поставщик: " + contract.CONTRACTOR;
            lPeriod.Text = contract == null ? string.Empty : string.Format("Срок: {0:d} - {1:d}", contract.START_DATE, contract.END_DATE);
            lSum.Text = contract == null ? string.Empty : string.Format("Сумма договора: {0:N2}", contract.SUM_SUP);
        }

        private void ucContract_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            DocDateEventArgs args = new DocDateEventArgs();
            // Without a subscriber e.DocDate is not assigned, so the picker keeps whatever date
            // the event args already held.
            if (DocDateNeeded != null)
            {
                DocDateNeeded(this, args);
                e.DocDate = args.DocDate;
            }
        }

        private void ucContract_ValueChanged(object sender, EventArgs e)
        {
            ShowInfo();
            // The labels are updated before ContractChanged is raised, so a host that reads them
            // in its handler sees the new contract.
            if (ContractChanged != null)
                ContractChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both picker event handlers are attached here, which is why the constructor calls this
        /// before the control is used.
        /// </summary>
        private void InitializeComponent()
        {
            ucContract = new ucContract();
            lContract = new Label();
            lSupplier = new Label();
            lPeriod = new Label();
            lSum = new Label();
            lRemainSum = new Label();
            SuspendLayout();

            lContract.AutoSize = true;
            lContract.Location = new Point(3, 6);
            lContract.Text = "Договор:";
            ucContract.Location = new Point(70, 3);
            ucContract.Size = new Size(330, 20);
            ucContract.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ucContract.ClearTextOnValidatingIfValueIsEmpty = true;
            ucContract.BeforePluginShow += ucContract_BeforePluginShow;
            ucContract.ValueChanged += ucContract_ValueChanged;
            lSupplier.AutoSize = true;
            lSupplier.Location = new Point(3, 30);
            lPeriod.AutoSize = true;
            lPeriod.Location = new Point(3, 50);
            lSum.AutoSize = true;
            lSum.Location = new Point(3, 70);
            lRemainSum.AutoSize = true;
            lRemainSum.Location = new Point(200, 70);

            Controls.Add(lContract);
            Controls.Add(ucContract);
            Controls.Add(lSupplier);
            Controls.Add(lPeriod);
            Controls.Add(lSum);
            Controls.Add(lRemainSum);
            Name = "UCContractInfo";
            Size = new Size(404, 92);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
