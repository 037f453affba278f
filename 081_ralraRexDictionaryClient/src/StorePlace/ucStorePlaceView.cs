/*
 * A read-only text box that shows where a goods item is stored for a contractor, with a select
 * button docked to its right. Init stores the goods and contractor ids and loads the text, a ';
 * '-joined list of store place names, from the database. Pressing Enter or clicking the button
 * opens the STORE_PLACE_VIEW plugin filtered by the same ids, and the text is reloaded once that
 * view's Show returns. All writes to the displayed text go through BaseText, and a repaint is
 * requested only when the text changes.
 */
namespace ralraRex.Dictionary.Client.StorePlace
{
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    public class ucStorePlaceView : TextBox
    {
        /// <summary>
        /// Both ids stay 0 until Init is called, and a goods id of 0 or less makes the box empty.
        /// </summary>
        private long _idContractor;
        private long _idGoods;

        public ucStorePlaceView()
        {
            base.ReadOnly = true;
            // The width of 0x16 (22 pixels) is what the glyph positions in ButtonEx are measured
            // against.
            ButtonEx ex = new ButtonEx(EButtonType.Select) {
                Dock = DockStyle.Right,
                BackColor = SystemColors.Control,
                Width = 0x16,
                Text = ""
            };
            ex.TabIndex = 0;
            ex.Click += new EventHandler(this.buttonSelect_Click);
            base.Controls.Add(ex);
            // The box itself is skipped by Tab; ButtonEx also makes the button non-tabstop.
            base.TabStop = false;
        }

        private string GetStorePlaces(long idGoods, long idContractor)
        {
            object sa = CustomDataService.ExecText("\r\n        select \r\n            substring(convert(varchar(max), (select\r\n                                                 sp = '; '+sp.name\r\n                                             from mv_store_place_goods tt\r\n                                             inner join store_place sp on sp.id_store_place = tt.id_store_place\r\n                                             where tt.id_goods = @id_goods\r\n                                             and tt.id_contractor = isnull(@id_contractor, dbo.fn_const_contractor_self())\r\n                                             for xml path(''), type).query('sp/text()')), 3, 2147483647)\r\n        ", new SqlParameter[] { CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt, idGoods), CustomDataService.CreateNullableSqlParameter("@id_contractor", SqlDbType.BigInt, idContractor) }).AsScalar();
            return Utils.GetString(sa);
        }

        /// <summary>
        /// Must be called before the box shows anything; it reloads the text at once, so each call
        /// with a positive goods id runs the query.
        /// </summary>
        public void Init(long idGoods, long idContractor)
        {
            this._idGoods = idGoods;
            this._idContractor = idContractor;
            this.RefreshText();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // The message is sent straight to the base window procedure once the handle exists,
            // because it needs a valid Handle; it runs again whenever the handle is recreated.
            base.OnHandleCreated(e);
            Message m = new Message {
                HWnd = base.Handle,
                Msg = 0xd3,
                WParam = (IntPtr) 2,
                LParam = (IntPtr) 0x160000L
            };
            base.WndProc(ref m);
            // Index -16 is the window style; the flag is OR-ed into the current style so the bits
            // already set are kept. Where there is no user32 (Mono on Linux) the box goes on without it.
            try
            {
                UtilsApi.SetWindowLongA(base.Handle, -16, UtilsApi.GetWindowLongA(base.Handle, -16) | 0x2000000);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter opens the selection view; SuppressKeyPress keeps the key from also reaching
            // the text box as input.
            if (e.KeyData == Keys.Return)
            {
                e.SuppressKeyPress = true;
                this.ShowPlugin();
            }
        }

        private new void RefreshText()
        {
            // In the designer no query is run and the text stays as it is.
            if (!Utils.IsDesignMode(this))
            {
                string baseText = this.BaseText;
                // Example: with _idGoods 0 the text becomes empty without a query; with a positive
                // id it becomes the joined names from GetStorePlaces.
                this.BaseText = (this._idGoods <= 0L) ? string.Empty : this.GetStorePlaces(this._idGoods, this._idContractor);
                if (baseText != this.BaseText)
                {
                    base.Refresh();
                }
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            this.ShowPlugin();
        }

        private void ShowPlugin()
        {
            // The view is disposed when the using block ends, after Show has returned and the text
            // has been reloaded.
            using (PluginFormView view = AppManager.GetPluginView("STORE_PLACE_VIEW"))
            {
                StorePlaceFilterComponent component = (StorePlaceFilterComponent) view.FindControl(typeof(StorePlaceFilterComponent));
                component.IdGoods = this._idGoods;
                component.IdContractor = this._idContractor;
                // The ids are set on the view's filter component before Show, so the view opens
                // already filtered to this goods and contractor.
                view.Show(ESelectMode.Select);
                this.RefreshText();
            }
        }

        /// <summary>
        /// Private accessor over base.Text, used for every write so that the public Text override
        /// can stay a plain getter.
        /// </summary>
        private new string BaseText
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        public override string Text
        {
            get
            {
                return this.BaseText;
            }
        }

        private enum EButtonType
        {
            Select,
            Clear
        }

        /// <summary>
        /// Paints its own glyph over the standard button face; the box only creates the Select
        /// kind.
        /// </summary>
        private class ButtonEx : Button
        {
            private readonly ucStorePlaceView.EButtonType _buttonType;

            public ButtonEx(ucStorePlaceView.EButtonType buttonType)
            {
                this._buttonType = buttonType;
                base.TabStop = false;
                base.Cursor = Cursors.Arrow;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // The glyph is drawn gray when the button is disabled.
                Color black = base.Enabled ? Color.Black : Color.Gray;
                switch (this._buttonType)
                {
                    case ucStorePlaceView.EButtonType.Select:
                        using (SolidBrush brush = new SolidBrush(black))
                        {
                            // Select draws three 1.5-pixel squares at y 10, placed 8, 12 and 16
                            // pixels from the right edge; with the width of 22 they land at x 14,
                            // 10 and 6.
                            float x = base.Width - 8;
                            e.Graphics.FillRectangle(brush, x, 10f, 1.5f, 1.5f);
                            x = base.Width - 12;
                            e.Graphics.FillRectangle(brush, x, 10f, 1.5f, 1.5f);
                            x = base.Width - 0x10;
                            e.Graphics.FillRectangle(brush, x, 10f, 1.5f, 1.5f);
                        }
                        break;

                    case ucStorePlaceView.EButtonType.Clear:
                        using (SolidBrush sb = new SolidBrush(black))
                        {
                            using (Pen red = new Pen(sb, 1.5f))
                            {
                                // Clear draws two pairs of offset lines that cross as an X between
                                // y 4 and y 11.
                                e.Graphics.DrawLine(red, base.Width - 15, 4, base.Width - 8, 11);
                                e.Graphics.DrawLine(red, base.Width - 14, 4, base.Width - 7, 11);
                                e.Graphics.DrawLine(red, base.Width - 7, 4, base.Width - 14, 11);
                                e.Graphics.DrawLine(red, base.Width - 8, 4, base.Width - 15, 11);
                            }
                        }
                        break;
                }
            }
        }
    }
}
