/*
 * Shows the current user's error-notification messages in a list, newest first, inside a topmost
 * tool window that the user cannot drag. Init loads the notifications through the business layer,
 * flattens their messages and binds them through Object2Control. Double-clicking a message opens
 * it in a detail dialog, and an OK result there closes this form with OK. Each close raises
 * CloseEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Kiz.ErrorNotify.BusinessObject;
using ralraRex.Kiz.ErrorNotify.Server;
using DevExpress.XtraEditors;

namespace ralraRex.Kiz.ErrorNotify
{
    public class KizErrNotifiesForm : Form
    {
        private System.ComponentModel.IContainer components;
        DevExpress.XtraEditors.ListBoxControl lbMessages;
        /// <summary>
        /// Raised from FormClosed with a null sender and null arguments, so handlers cannot tell
        /// how the form was closed.
        /// </summary>
        public event System.EventHandler CloseEvent;
        #region Конструктор
        public KizErrNotifiesForm()
        {
            InitializeComponent();
            // Plain text comes from ERR_TEXT. The item template built in InitializeComponent also
            // lays out STATE and ERR_TEXT.
            lbMessages.DisplayMember = "ERR_TEXT";
            lbMessages.ValueMember = "ID_KIZ_DOC_GLOBAL";
        }
        #endregion Конструктор
        
        #region Инициализация формы
        public void  Init(Guid? idKizErrNotifyGlobal)
        {
           
                KIZ_ERR_NOTIFY_BL kizErrNotifyBL = new KIZ_ERR_NOTIFY_BL();
                List<KIZ_ERR_NOTIFY> notify;
                // Loads the notifications for the logged-in user's global id. A null result leaves
                // the list unbound and empty.
                notify = kizErrNotifyBL.Load(null, false, true, SecurityContextEx.Context.User.Id_user_global);
                if (notify != null)
                {
                    List<KIZ_ERR_MESSAGE> messages;
                        // The query is deferred, so Any() and ToList() each run the
                        // flattening and the newest-first sort again.
                        var notifyMessages = notify.SelectMany(n => n.MESSAGES).OrderByDescending(m => m.DATE_MODIFIED);
                        // When no notification has any message, the data source is never set, so
                        // the list keeps whatever it showed before.
                        if (notifyMessages.Any())
                        {
                            messages = notifyMessages.ToList();
                            Object2Control(messages);
                        }
                   
                }
            
        }
        #endregion Инициализация формы

        #region Control2Object
        public void Object2Control(IEnumerable<KIZ_ERR_MESSAGE> kizErrMessages)
        {
            // The list shows the sequence exactly as given, so the newest-first order comes from
            // the caller.
            lbMessages.DataSource = kizErrMessages;
        }
        #endregion Control2Object

        protected override void WndProc(ref Message m)
        {
            // The mask drops the low four bits that Windows uses internally. A title-bar drag
            // sends 0xF012, which masks to 0xF010, so it is swallowed as well.
            if (m.Msg == 0x112 &&    // WM_SYSCOMMAND    
                (m.WParam.ToInt32() & 0xfff0) == 0xF010)   // SC_MOVE    
            {    
               // Отлов перемещения формы (форму нельзя перетащить)    
                return;    
            }
            base.WndProc(ref m);
        }
            #region lbMessages_DoubleClick
        private void lbMessages_DoubleClick(object sender, EventArgs e)
        {
            var message = lbMessages.SelectedItem as KIZ_ERR_MESSAGE;    
            using (KizNotifyForm kizErrNotifyForm = new KizNotifyForm())
            {
                kizErrNotifyForm.Object2Control(message);
                // Only OK propagates. Any other result leaves this list open.
                DialogResult res = kizErrNotifyForm.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // Setting DialogResult before Close lets a caller of ShowDialog on this form
                    // see the OK.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
        #endregion lbMessages_DoubleClick

        #region KizErrNotifiesForm_FormClosed
        private void KizErrNotifiesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var message = lbMessages.SelectedItem as KIZ_ERR_MESSAGE;
            if (CloseEvent != null)
                CloseEvent(null, null);

        }
        #endregion KizErrNotifiesForm_FormClosed

        #region Dispose

        //=============================================================
        protected override void Dispose( bool disposing )
        //=============================================================
        {
        // Clean up any resources being used.
            if(disposing && components!=null) components.Dispose();
            // Lets the base Form release its window handle and controls after the designer
            // container.
            base.Dispose( disposing );
        } // protected override void Dispose( bool disposing )
		#endregion Dispose

        #region Windows Form Designer generated code

        //=============================================================
        private void InitializeComponent()
        //=============================================================
        {
            this.lbMessages = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.lbMessages)).BeginInit();
            this.SuspendLayout();
            // 
            // lbMessages
            // 
            this.lbMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMessages.ItemHeight = 35;
            this.lbMessages.Location = new System.Drawing.Point(0, 0);
            this.lbMessages.Name = "lbMessages";
            this.lbMessages.Size = new System.Drawing.Size(356, 172);
            this.lbMessages.TabIndex = 0;
            DevExpress.XtraEditors.TableLayout.ItemTemplateBase itemTemplateBase1 = new DevExpress.XtraEditors.TableLayout.ItemTemplateBase();
            DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition1 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
            DevExpress.XtraEditors.TableLayout.TemplatedItemElement tileItemElement1 = new DevExpress.XtraEditors.TableLayout.TemplatedItemElement();
            DevExpress.XtraEditors.TableLayout.TemplatedItemElement tileItemElement2 = new DevExpress.XtraEditors.TableLayout.TemplatedItemElement();
            DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition2 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition1 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition2 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
            // 
            // tableColumnDefinition1
            // 
            tableColumnDefinition1.Length.Type = DevExpress.XtraEditors.TableLayout.TableDefinitionLengthType.Absolute;
            tableColumnDefinition1.Length.Value = 32F;
            // 
            // tableColumnDefinition2
            // 
            tableColumnDefinition2.Length.Value = 176F;
            itemTemplateBase1.Columns.Add(tableColumnDefinition1);
            itemTemplateBase1.Columns.Add(tableColumnDefinition2);
            //
            //  tileItemElement1
            //
            tileItemElement1.FieldName = "STATE";
            tileItemElement1.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileItemElement1.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileItemElement1.Text = "STATE";
            tileItemElement1.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;

            tileItemElement2.ColumnIndex = 1;
            tileItemElement2.FieldName = "ERR_TEXT";
            tileItemElement2.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
            tileItemElement2.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
            tileItemElement2.Text = "ERR_TEXT";
            tileItemElement2.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;

            itemTemplateBase1.Elements.Add(tileItemElement1);
            itemTemplateBase1.Elements.Add(tileItemElement2);
            itemTemplateBase1.Name = "template1";
            tableRowDefinition1.Length.Value = 18F;
            tableRowDefinition2.Length.Value = 13F;
            itemTemplateBase1.Rows.Add(tableRowDefinition1);
            itemTemplateBase1.Rows.Add(tableRowDefinition2);
            this.lbMessages.Templates.Add(itemTemplateBase1);

            // 
            // lbMessages
            // 
            this.lbMessages.DoubleClick += new System.EventHandler(this.lbMessages_DoubleClick);
            // 
            // KizErrNotifiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 172);
            this.Controls.Add(this.lbMessages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KizErrNotifiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Уведомления об ошибках";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.KizErrNotifiesForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.lbMessages)).EndInit();
            this.ResumeLayout(false);

        } // private void InitializeComponent()
        //=============================================================
		#endregion Windows Form Designer generated code
    } // public class KizErrNotifiesForm
} // namespace ralraRex.Kiz.ErrorNotify
