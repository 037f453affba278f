/*
 * A Windows Forms dialog for taking cash out of the register. On load it recalculates the cash
 * held, shows it, creates a cash-out cheque and raises a begin-withdrawal event, with an admin or
 * ordinary variant. As the amount is edited, the remainder is recomputed and an error is set when
 * the amount is not positive or exceeds the cash held. F9 prints the cheque only while no error is
 * set, and F5 copies the full cash into the amount. On close it raises the matching end event,
 * calls CHEQUE_BL.DeleteFormingCashCheque and raises an end-cheque event.
 */
using System;
using System.Windows.Forms;
using ralraRex.ARMUtils;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.Controls;
using ralraRex.ARMCommon.Controls;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    public class FrmCashOut : BaseFocusedForm
    {
        #region .....

        #region .....

        /// <summary>
        /// Cash held, captured at load. The remainder is measured against this value.
        /// </summary>
        private decimal _cash;
        /// <summary>
        /// Created in FrmCashOut_Load. F9 and FrmCashOut_FormClosed both rely on Load having run
        /// first.
        /// </summary>
        private CHEQUE cashOutCheque;

        private System.ComponentModel.IContainer components = null;
        private ARMGroupBox gpbCashOut;
        private ARMLabel lblCash;
        private NumericTextBox txtCashSum;
        private ARMLabel lblCashInCash;
        private NumericTextBox txtCashInCash;
        private ARMLabel lblReminder;
        private TextBox txtReminder;
        private ErrorProvider errorProvider;
        private Controls.ARMStatusBar armStatusBar1;
        #endregion
        #endregion

        #region .....

        #region .....
        /// <summary>
        /// Returns the typed withdrawal amount, not the register total held in _cash.
        /// </summary>
        public decimal Cash
        {
            get
            {
                return txtCashSum.Value;
            }
        }
        #endregion
        #endregion

        #region .....

        #region .....
        public FrmCashOut()
        {
            InitializeComponent();

            this.stpMain.Visible = true;
            // These items only show key hints. The keys themselves are handled in ProcessCmdKey.
            this.stpMain.Items.Add( new Controls.ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem( Keys.None, Keys.F9, "Печать", ralraRex.ARMCasherNew.Controls.ArmStyle.Old ) );
            this.stpMain.Items.Add( new Controls.ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem( Keys.None, Keys.F5, "Подытог", ralraRex.ARMCasherNew.Controls.ArmStyle.Old ) );
        }
        #endregion

        #region .....
        private bool F9()
        {
            // Thrown before the cheque is changed, and it propagates out of ProcessCmdKey.
            if ( DBUtils.IsOffline && AppConfigurator.DisableOfflineWork ) throw new Exception( "Печать чеков в оффлайн режиме запрещена" );

            // Clearing first keeps a repeated F9, such as after a declined confirmation, from
            // stacking payments. The cheque ends with one payment, and SUMM equals it.
            cashOutCheque.ClearChequePayments();
            cashOutCheque.AddChequePayment( new CHEQUE_PAYMENT( txtCashSum.Value ) );
            cashOutCheque.SUMM = txtCashSum.Value;

            // If the user declines, this returns false and the form stays open.
            if ( ChequeManager.AskBeforeChequePrint( cashOutCheque, false ) )
            {
                ChequeManager.PrintCheque( cashOutCheque, true );
                return true;
            }

            return false;
        }

        private void F5()
        {
            // Withdraws everything: with 1500.00 in the register, the remainder becomes 0.00.
            txtCashSum.Value = txtCashInCash.Value;
        }
        #endregion

        #region .....
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            switch ( keyData )
            {
                case Keys.F5:
                    F5();
                    break;
                case Keys.F9:
                    // The error text set by txtCashSum_TextChanged serves as the validity flag. An
                    // empty text means the amount passed both checks.
                    if ( errorProvider.GetError( txtCashSum ) == string.Empty )
                        if ( this.F9() )
                        {
                            this.Close();
                        }
                    break;
                case Keys.Escape:
                    // Setting DialogResult closes a modal dialog, so FrmCashOut_FormClosed still
                    // runs.
                    this.DialogResult = DialogResult.Cancel;
                    break;
                default:
                    // A key pressed while another control has focus is sent on to the amount box:
                    // it takes focus and the message is reposted to it.
                    if ( msg.HWnd != txtCashSum.Handle )
                    {
                        txtCashSum.Focus();
                        PostMessage( txtCashSum.Handle, msg.Msg, msg.WParam, msg.LParam );
                    }
                    break;
            }
            // The base handler runs for every key, handled or not.
            return base.ProcessCmdKey( ref msg, keyData );
        }

        private void txtCashSum_TextChanged( object sender, EventArgs e )
        {
            // With _cash = 1000 and an amount of 250, the remainder is 750.00. With 1200 it is
            // -200.00, and an error is set.
            decimal Reminder = _cash - txtCashSum.Value;

            txtReminder.Text = Reminder.ToString( "#0.00" );

            if ( txtCashSum.Value <= 0 )
            {
                errorProvider.SetError( txtCashSum, "Сумма изъятия не может быть нулевой" );
            }
            else
            {
                if ( Reminder < 0 )
                    errorProvider.SetError( txtCashSum, "Сумма изъятия больше суммы наличных в кассе" );
                else
                    errorProvider.SetError( txtCashSum, String.Empty );
            }
        }

        private void FrmCashOut_Load( object sender, EventArgs e )
        {
            // The recalculated total is written back to CashSessionManager before being copied
            // locally.
            CashSessionManager.Cash = CashSessionManager.CalculateCash();
            _cash = CashSessionManager.Cash;

            txtCashInCash.Value = _cash;

            txtCashSum.Value = 0;

            cashOutCheque = ChequeManager.CreateCashCheque( ChequeType.CASH_OUT );

            // FrmCashOut_FormClosed uses the same admin check, so begin and end events stay
            // paired.
            if ( ArmSecurityManager.CurrentUserIsAdmin )
            {
                BusinessLogicEvents.Instance.OnBeginAdminCashWithdrawal( this, new BeginAdminCashWithdrawalEvent( cashOutCheque ) );
            }
            else
            {
                BusinessLogicEvents.Instance.OnCashWithdrawalBegin( this, new CashWithdrawalBeginEvent( cashOutCheque ) );
            }
        }

        /// <summary>
        /// OnValueChanged and TextChanged share one check, so it may run twice per edit. It only
        /// recomputes, so repeats do no harm.
        /// </summary>
        private void txtCashSum_OnValueChanged( object sender, EventArgs e )
        {
            this.txtCashSum_TextChanged( sender, e );
        }

        private void FrmCashOut_FormClosed( object sender, FormClosedEventArgs e )
        {
            if ( ArmSecurityManager.CurrentUserIsAdmin )
            {
                BusinessLogicEvents.Instance.OnEndAdminCashWithdrawal( this, new EndAdminCashWithdrawalEvent( cashOutCheque ) );
            }
            else
            {
                BusinessLogicEvents.Instance.OnCashWithdrawalEnd( this, new CashWithdrawalEndEvent( cashOutCheque ) );
            }

            // Runs on every close, whether or not a cheque was printed.
            CHEQUE_BL.DeleteFormingCashCheque();
            BusinessLogicEvents.Instance.OnEndCheque( this, new EndChequeEvent( cashOutCheque ) );
        }

        #endregion

        #region .....
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region .....
        /// <summary>
        /// Designer layout. The cash-held and remainder boxes are read-only, so only the amount box
        /// takes input.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FrmCashOut ) );
            this.gpbCashOut = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.lblCash = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtCashSum = new ralraRex.ARMCasher.Controls.NumericTextBox();
            this.lblCashInCash = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtCashInCash = new ralraRex.ARMCasher.Controls.NumericTextBox();
            this.lblReminder = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtReminder = new System.Windows.Forms.TextBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this.armStatusBar1 = new ralraRex.ARMCasherNew.Controls.ARMStatusBar();
            this.gpbCashOut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // stpMain
            // 
            this.stpMain.Location = new System.Drawing.Point(0, 111);
            this.stpMain.Size = new System.Drawing.Size(318, 40);
            // 
            // gpbCashOut
            // 
            this.gpbCashOut.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.gpbCashOut.Controls.Add( this.lblCash );
            this.gpbCashOut.Controls.Add( this.txtCashSum );
            this.gpbCashOut.Font = new System.Drawing.Font( "Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.gpbCashOut.Location = new System.Drawing.Point( 5, 2 );
            this.gpbCashOut.Name = "gpbCashOut";
            this.gpbCashOut.Size = new System.Drawing.Size( 309, 56 );
            this.gpbCashOut.TabIndex = 10;
            this.gpbCashOut.TabStop = false;
            this.gpbCashOut.Text = "Сумма изъятия";
            // 
            // lblCash
            // 
            this.lblCash.AutoSize = true;
            this.lblCash.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblCash.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.lblCash.Location = new System.Drawing.Point( 7, 27 );
            this.lblCash.Name = "lblCash";
            this.lblCash.Size = new System.Drawing.Size( 78, 16 );
            this.lblCash.TabIndex = 5;
            this.lblCash.Text = "Наличные:";
            // 
            // txtCashSum
            // 
            this.txtCashSum.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.txtCashSum.DecimalDigitCount = 2;
            this.txtCashSum.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.txtCashSum.Location = new System.Drawing.Point( 91, 18 );
            this.txtCashSum.MaxValue = new decimal( new int[] {
            -1,
            -1,
            -1,
            0} );
            this.txtCashSum.Name = "txtCashSum";
            this.txtCashSum.NumericDigitCount = 10;
            this.txtCashSum.Size = new System.Drawing.Size( 199, 29 );
            this.txtCashSum.TabIndex = 4;
            this.txtCashSum.Text = "0,00";
            this.txtCashSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCashSum.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
            this.txtCashSum.OnValueChanged += new System.EventHandler( this.txtCashSum_OnValueChanged );
            this.txtCashSum.TextChanged += new System.EventHandler( this.txtCashSum_TextChanged );
            // 
            // lblCashInCash
            // 
            this.lblCashInCash.AutoSize = true;
            this.lblCashInCash.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblCashInCash.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.lblCashInCash.Location = new System.Drawing.Point( 6, 59 );
            this.lblCashInCash.Name = "lblCashInCash";
            this.lblCashInCash.Size = new System.Drawing.Size( 127, 16 );
            this.lblCashInCash.TabIndex = 5;
            this.lblCashInCash.Text = "Наличных в кассе:";
            // 
            // txtCashInCash
            // 
            this.txtCashInCash.BackColor = System.Drawing.SystemColors.Window;
            this.txtCashInCash.DecimalDigitCount = 2;
            this.txtCashInCash.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.txtCashInCash.Location = new System.Drawing.Point( 5, 78 );
            this.txtCashInCash.MaxValue = new decimal( new int[] {
            -1,
            -1,
            -1,
            0} );
            this.txtCashInCash.Name = "txtCashInCash";
            this.txtCashInCash.NumericDigitCount = 10;
            this.txtCashInCash.ReadOnly = true;
            this.txtCashInCash.Size = new System.Drawing.Size( 156, 29 );
            this.txtCashInCash.TabIndex = 11;
            this.txtCashInCash.Text = "0,00";
            this.txtCashInCash.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCashInCash.Value = new decimal( new int[] {
            0,
            0,
            0,
            131072} );
            // 
            // lblReminder
            // 
            this.lblReminder.AutoSize = true;
            this.lblReminder.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.lblReminder.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.lblReminder.Location = new System.Drawing.Point( 179, 59 );
            this.lblReminder.Name = "lblReminder";
            this.lblReminder.Size = new System.Drawing.Size( 116, 16 );
            this.lblReminder.TabIndex = 5;
            this.lblReminder.Text = "Остаток в кассе:";
            // 
            // txtReminder
            // 
            this.txtReminder.BackColor = System.Drawing.SystemColors.Window;
            this.txtReminder.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
            this.txtReminder.Location = new System.Drawing.Point( 167, 78 );
            this.txtReminder.Name = "txtReminder";
            this.txtReminder.ReadOnly = true;
            this.txtReminder.Size = new System.Drawing.Size( 147, 29 );
            this.txtReminder.TabIndex = 11;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // armStatusBar1
            // 
            this.armStatusBar1.Location = new System.Drawing.Point( 0, 151 );
            this.armStatusBar1.Name = "armStatusBar1";
            this.armStatusBar1.Size = new System.Drawing.Size( 318, 24 );
            this.armStatusBar1.TabIndex = 12;
            this.armStatusBar1.Visible = false;
            // 
            // FrmCashOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 318, 175 );
            this.Controls.Add( this.armStatusBar1 );
            this.Controls.Add( this.gpbCashOut );
            this.Controls.Add( this.txtCashInCash );
            this.Controls.Add( this.txtReminder );
            this.Controls.Add( this.lblCashInCash );
            this.Controls.Add( this.lblReminder );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCashOut";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Изъятие денег из кассы";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.FrmCashOut_FormClosed );
            this.Load += new System.EventHandler( this.FrmCashOut_Load );
            this.Controls.SetChildIndex( this.lblReminder, 0 );
            this.Controls.SetChildIndex( this.lblCashInCash, 0 );
            this.Controls.SetChildIndex( this.txtReminder, 0 );
            this.Controls.SetChildIndex( this.txtCashInCash, 0 );
            this.Controls.SetChildIndex( this.gpbCashOut, 0 );
            this.Controls.SetChildIndex( this.armStatusBar1, 0 );
            this.Controls.SetChildIndex( this.stpMain, 0 );
            this.gpbCashOut.ResumeLayout( false );
            this.gpbCashOut.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
