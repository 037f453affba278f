/*
 * Reads which goods-group sources are enabled and lets a product's goods group be picked by the
 * user or fetched remotely by GTIN. The enabled sources come from the KIZ_GOODS_GROUP row of
 * SYS_OPTION, sorted by index and filtered by their use flag; the UseDefine checks test whether a
 * source is in that array. Select builds a modal radio-button dialog from the visible members of
 * mt_product_group_enum, and GetName maps a member back to its description text. FromMt shows a
 * borderless wait dialog through Waiter and starts a work sequence that sends a one-GTIN request.
 * That sequence must call EndWait, which closes the dialog so BeginWait returns and the result can
 * be read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.BioProcesses;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Works;
using ralraRex.Kiz.Extensions.Commands;

namespace ralraRex.Kiz.Presentations.BioPresentations
{
    /// <summary>
    /// 商品组的选择器。
    /// </summary>
    public static class KizGoodsGroup
    {
        #region 字段
        /// <summary>
        /// Single-element array whose one slot is handed, together with the GetDefinitionSources
        /// factory, to Kz.One.Get in DefinitionSources.
        /// </summary>
        private static readonly EKizGoodsGroupSource[][] DefinitionSourcesHolder = new EKizGoodsGroupSource[1][];

        
        #endregion 字段

        public static EKizGoodsGroupSource[] DefinitionSources => Kz.One.Get(DefinitionSourcesHolder, GetDefinitionSources);

        /// <summary>
        /// Example: Mt with index 0 and use true, Es with index 1 and use false, and Ef with index
        /// 2 and use true yield [Mt, Ef]; an empty or missing option yields an empty array.
        /// </summary>
        private static EKizGoodsGroupSource[] GetDefinitionSources()
        {
            // Only the first VALUE row is read, and the NOLOCK hint reads it without taking shared
            // locks.
            string strValue = Kz.DB.Query("SELECT TOP 1 [VALUE] FROM [SYS_OPTION](NOLOCK) WHERE [CODE] = 'KIZ_GOODS_GROUP'").ExecuteScalar<string>();
            // A null parse result becomes an empty info object, so the steps below never see null.
            var kizGoodsGroupInfo = Kz.Xml<ClearXml>.As<KizGoodsGroupInfo>(strValue) ?? new KizGoodsGroupInfo();
            // Sources can still be null when it is set from parsed data, so it is replaced with an
            // empty list.
            kizGoodsGroupInfo.Sources = kizGoodsGroupInfo.Sources ?? new List<KizGoodsGroupSource>();
            // Sorts by Index through KizGoodsGroupSource.CompareTo; List.Sort is not stable, so
            // entries with equal Index keep no defined order.
            kizGoodsGroupInfo.Sources.Sort();
            return kizGoodsGroupInfo.Sources.Where(source => source.Use).Select(source => source.Source).ToArray();
        }

        public static bool UseDefineKizGoodsGroupManually()
        {
            return UseDefineKizGoodsGroupBy(EKizGoodsGroupSource.Manually);
        }

        public static bool UseDefineKizGoodsGroupEf()
        {
            return UseDefineKizGoodsGroupBy(EKizGoodsGroupSource.Ef);
        }

        public static bool UseDefineKizGoodsGroupEs()
        {
            return UseDefineKizGoodsGroupBy(EKizGoodsGroupSource.Es);
        }

        public static bool UseDefineKizGoodsGroupMt()
        {
            return UseDefineKizGoodsGroupBy(EKizGoodsGroupSource.Mt);
        }

        /// <summary>
        /// True only when the source is present in the enabled, use-filtered array; with no
        /// configuration every check returns false.
        /// </summary>
        public static bool UseDefineKizGoodsGroupBy(EKizGoodsGroupSource kizGoodsGroupSource)
        {
            return DefinitionSources.Any(x => x == kizGoodsGroupSource);
        }

        /// <summary>
        /// Pairs a wait form with its owner so that one thread can block in BeginWait while another
        /// side closes the form through EndWait.
        /// </summary>
        public sealed class Waiter
        {
            #region 构造方法

            public Waiter(Form waitForm, Form ownerForm)
            {
                _waitForm = waitForm;
                _ownerForm = ownerForm;
            }

            #endregion 构造方法

            #region 字段

            private readonly Form _ownerForm;
            private readonly Form _waitForm;

            #endregion 字段

            #region 方法

            /// <summary>
            /// ShowDialog is modal and blocks the caller until the form is closed, so this returns
            /// only after EndWait closes it.
            /// </summary>
            public void BeginWait()
            {
                _waitForm.ShowDialog(_ownerForm);
            }

            public void EndWait()
            {
                // EndWait passes itself to IsInvokeRequired; when that returns true, this call
                // stops without closing and leaves the close to that re-entry.
                if (GTINUtilsEx.IsInvokeRequired(Kz.UI, _waitForm, EndWait))
                {
                    return;
                }
                _waitForm.Close();
            }

            #endregion 方法
        }

        #region 方法
        /// <summary>
        /// 显示选择器
        /// 如果点取消，返回的结果为null
        /// </summary>
        /// <returns></returns>
        public static mt_product_group_enum? Select(string goodsName)
        {
            // The form is disposed on every return path, including the ones that read the checked
            // radio button after the dialog has closed.
            using (var form = new Form())
            {
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.Padding = new Padding(10, 5, 10, 5);
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Text = string.Format("Пожалуйста, укажите товарную группу для \"{0}\"", goodsName);
                var panel = new GroupBox();
                panel.Text = string.Empty;
                panel.Dock = DockStyle.Top;
                // Only members marked visible are shown, ordered by their display index.
                var items = GetItems();
                // The starting width is the caption text width plus 40, so the whole title fits in
                // the fixed dialog.
                var width = GetWidth(form.Text);
                // Running top offset for the next radio button, starting 10 pixels inside the
                // group box.
                var height = 10;
                foreach (var item in items)
                {
                    var radio = new RadioButton();
                    radio.Text = item.Text;
                    radio.Tag = item.Value;
                    radio.AutoSize = true;
                    radio.Left = 10;
                    radio.Top = height;
                    // Each button advances the offset by its height plus 5; for example, three
                    // 24-pixel buttons give 10 + 3 × 29 = 97, which becomes the panel height.
                    height = height + radio.Height + 5;
                    // Keeps the width at least as wide as the group box.
                    width = width < panel.Width ? panel.Width : width;
                    panel.Dock = DockStyle.Top;
                    panel.Controls.Add(radio);
                    // The member with value 0 starts checked, so OK without a choice returns that
                    // member; if no member is 0, nothing is checked.
                    radio.Checked = item.Value == 0;
                }
                panel.Height = height;
                form.Width = width + 20;
                form.Controls.Add(panel);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                // Cancel is the default result, so closing the window any other way is treated as
                // cancel.
                form.DialogResult = DialogResult.Cancel;
                var cancelButton = new Button();
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Text = "Отмена";
                cancelButton.Top = panel.Height + 15;
                // Cancel sits 5 pixels right of the centre, and OK ends 5 pixels left of it, both
                // 15 pixels below the panel.
                cancelButton.Left = form.Width / 2 + 5;
                cancelButton.Click += (x, y) =>
                {
                    form.DialogResult = DialogResult.Cancel;
                    form.Close();
                };
                form.Controls.Add(cancelButton);
                var okButton = new Button();
                okButton.DialogResult = DialogResult.OK;
                okButton.Text = "OK";
                okButton.Top = panel.Height + 15;
                okButton.Left = form.Width / 2 - (cancelButton.Width + 5);
                okButton.Click += (x, y) =>
                {
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                };
                form.Controls.Add(okButton);
                // Measures the title bar and border height so the client area fits the panel plus
                // room for the buttons.
                var outHeight = form.Height - form.ClientSize.Height;
                form.Height = panel.Height + 2 * okButton.Height + outHeight;
                // KeyPreview lets the form see Escape and Return before the focused control does.
                form.KeyPreview = true;
                form.KeyDown += (x, y) =>
                {
                    if (y.KeyData == Keys.Escape)
                    {
                        y.SuppressKeyPress = true;
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                        return;
                    }
                    if (y.KeyCode == Keys.Return)
                    {
                        y.SuppressKeyPress = true;
                        form.DialogResult = DialogResult.OK;
                        form.Close();
                    }
                };
                // Any result other than OK returns null, the documented result for cancel.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return default;
                }
                foreach (var control in panel.Controls)
                {
                    if (control is RadioButton radio && radio.Checked)
                    {
                        // Tags hold the enum value set while building, so the unboxing cast
                        // matches.
                        return (mt_product_group_enum)radio.Tag;
                    }
                }
                // Reached when no radio button is checked, which also gives null.
                return default;
            }
        }

        /// <summary>
        /// 以文字形式返回结果。
        /// </summary>
        /// <returns></returns>
        public static string GetName(mt_product_group_enum value)
        {
            // Searches every member, visible or not, so hidden groups still get their description.
            foreach (var item in AllKizGoodsGroupItems())
            {
                if (item.Value == value)
                {
                    return item.Text;
                }
            }
            // Members without a match, such as undefined numeric values, fall back to the enum's
            // own name or number.
            return value.ToString();
        }

        private static KizGoodsGroupItem[] GetItems()
        {
            // Filters before sorting; members lacking DisplayVisibleAttribute count as hidden
            // because visible defaults to false.
            var itemList = AllKizGoodsGroupItems().Where(x => x.Visible).ToList();
            itemList.Sort();
            return itemList.ToArray();
        }

        /// <summary>
        /// 取得定义的所有项
        /// </summary>
        /// <returns></returns>
        private static IEnumerable<KizGoodsGroupItem> AllKizGoodsGroupItems()
        {
            // The GetFields call skips the enum's special value__ instance field, leaving one item
            // per declared member.
            foreach (var field in typeof(mt_product_group_enum).GetFields())
            {
                if (field.IsSpecialName)
                {
                    continue;
                }
                var value = (mt_product_group_enum)field.GetValue(null);
                var code = (int)value;
                var name = field.Name;
                GetAttributes(field, out string text, out bool visible, out int index);
                yield return new KizGoodsGroupItem(value, visible, name, text, index, code);
            }
        }

        /// <summary>
        /// Defaults are the field name, hidden, and index -1; if an attribute kind repeats, the
        /// last one read wins.
        /// </summary>
        private static void GetAttributes(FieldInfo field, out string text, out bool visible, out int index)
        {
            text = field.Name;
            visible = false;
            index = -1;
            foreach (var attribute in field.GetCustomAttributes(true))
            {
                // Blank descriptions are ignored, so the field name stays as text.
                if (attribute is DescriptionAttribute descriptionAttribute && !string.IsNullOrWhiteSpace(descriptionAttribute.Description))
                {
                    text = descriptionAttribute.Description;
                }
                if (attribute is DisplayIndexAttribute displayIndexAttribute)
                {
                    index = displayIndexAttribute.Index;
                }
                if (attribute is DisplayVisibleAttribute displayVisibleAttribute)
                {
                    visible = displayVisibleAttribute.Visible;
                }
            }
        }

        private static int GetWidth(string text)
        {
            // A 10 × 10 bitmap only supplies a Graphics object for measuring text in the caption
            // font.
            using (var g = Graphics.FromImage(new Bitmap(10, 10)))
            {
                return (int)g.MeasureString(text, SystemFonts.CaptionFont).Width + 40;
            }
        }

        /// <summary>
        /// The form is only built here; it is shown by BeginWait on the returned Waiter.
        /// </summary>
        public static Waiter Wait(Form owner, string message)
        {
            var waitForm = new Form();
            var borderPanel = new Panel();
            borderPanel.Dock = DockStyle.Fill;
            // One pixel of padding over a ControlDark background leaves a 1-pixel dark frame
            // around the inner light panel.
            borderPanel.Padding = new Padding(1);
            borderPanel.BackColor = Color.FromKnownColor(KnownColor.ControlDark);
            waitForm.Controls.Add(borderPanel);
            var backgroundPanel = new Panel();
            backgroundPanel.Dock = DockStyle.Fill;
            backgroundPanel.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            borderPanel.Controls.Add(backgroundPanel);
            var imagePanel = new Panel();
            imagePanel.Dock = DockStyle.Left;
            imagePanel.Size = new Size(100, 100);
            imagePanel.Padding = new Padding(25);
            backgroundPanel.Controls.Add(imagePanel);
            var imageBox = new PictureBox();
            imageBox.Size = new Size(100, 100);
            imageBox.SizeMode = PictureBoxSizeMode.Zoom;
            imageBox.TabIndex = 0;
            imageBox.TabStop = false;
            imageBox.Dock = DockStyle.Fill;
            // Decodes the base64 wait image returned by GetWaitString into a stream that stays
            // open for the image.
            var waitImageStream = new MemoryStream(Convert.FromBase64String(GTINUtilsEx.GetWaitString(Kz.UI)));
            imageBox.Image = Image.FromStream(waitImageStream);
            imagePanel.Controls.Add(imageBox);
            var waitDescription = new Label();
            waitDescription.AutoSize = true;
            waitDescription.Text = message;
            // The label starts right after the 100-pixel image column and is centred vertically in
            // the 100-pixel form.
            waitDescription.Left = imagePanel.Width;
            backgroundPanel.Controls.Add(waitDescription);
            waitForm.Height = 100;
            waitDescription.Top = waitForm.Height / 2 - waitDescription.Height / 2;
            // Width is 2 border pixels plus 100 plus the label width plus 20; for example, a
            // 150-pixel label gives 272, which the next line raises to 300.
            waitForm.Width = borderPanel.Padding.Left + borderPanel.Padding.Right + imagePanel.Width + waitDescription.Width + 20;
            waitForm.Width = waitForm.Width < 300 ? 300 : waitForm.Width;
            waitForm.FormBorderStyle = FormBorderStyle.None;
            waitForm.StartPosition = FormStartPosition.CenterParent;
            // Image.FromStream needs its stream open for the image's lifetime, so the stream is
            // disposed only together with the form.
            waitForm.Disposed += (x, y) =>
            {
                waitImageStream.Dispose();
            };
            return new Waiter(waitForm, owner);
        }

        /// <summary>
        /// 根据GTIN获取商品分类
        /// </summary>
        /// <param name="view">需要等待哪个视图(Form/Dialog)</param>
        /// <param name="gtin">14位GTIN</param>
        /// <param name="error">发生的错误</param>
        /// <returns>0 - 没有找到对应GTIN的记录</returns>
        public static mt_product_group_enum FromMt(Form view, string gtin, out string error)
        {
            // Filled by the Catch callback when the work sequence throws.
            string innerError = null;
            var waiter = Wait(view, "Определяется товарная группа, пожалуйста, подождите");
            var work = GetMtGgtinInfo(gtin, waiter).Work<object>().Catch(x => innerError = Kz.Cmd.ErrorMessage(x));
            work.Start();
            // Blocks here until the sequence calls EndWait, so the work's error and result are
            // read only after that.
            waiter.BeginWait();
            // The error comes first from the caught exception, then from the work's Error, and
            // otherwise from a string result, such as the not-found message.
            var inError = innerError ?? Kz.Cmd.ErrorMessage(work.Error);
            error = inError ?? (work.Result as string);
            // A string result is not an enum, so it becomes 0, which callers must read together
            // with error.
            var result = work.Result as mt_product_group_enum?;
            return result ?? default(mt_product_group_enum);
        }

        /// <summary>
        /// Each yield runs one step; the code after a yield runs only when the consumer asks for
        /// the next step, so EndWait depends on the sequence being iterated to its end.
        /// </summary>
        private static IEnumerable<IWork> GetMtGgtinInfo(string gtin, Waiter waiter)
        {
            var request = new mt_gtin_request
            {
                gtins = new[] { gtin },
                include_subaccount = false
            };
            // The request carries exactly one GTIN, and include_subaccount is false.
            var cmdWork = CmdWork<mt_gtin_response, mt_gtin_request>.Op<ProductInfoRemoteCommand>(request);
            yield return cmdWork;

            // Checked after the command step has run; a failure yields its message as the final
            // result.
            string error = Kz.Cmd.ErrorMessage(cmdWork.Error);
            if (error != null)
            {
                yield return Work<object>.Op(() => error);
                waiter.EndWait();
                yield break;
            }

            // A null response or an empty results array yields the not-found message instead of a
            // group.
            if (cmdWork.Result == null || cmdWork.Result.results == null || cmdWork.Result.results.Length == 0)
            {
                yield return Work<object>.Op(() => "Киз не найден");
                waiter.EndWait();
                yield break;
            }

            // Only the first result is used, and its productGroupId is cast to the enum without a
            // range check.
            yield return Work<object>.Op(() => (mt_product_group_enum)cmdWork.Result.results[0].productGroupId);
            waiter.EndWait();
        }

        private class KizGoodsGroupItem : IComparable<KizGoodsGroupItem>
        {
            #region 构造方法

            public KizGoodsGroupItem(mt_product_group_enum value, bool visible, string name, string text, int index, int code)
            {
                Value = value;
                Visible = visible;
                Name = name;
                Text = text;
                Index = index;
                Code = code;
            }

            #endregion 构造方法

            public readonly mt_product_group_enum Value;
            public readonly bool Visible;
            public readonly string Name, Text;
            public readonly int Index, Code;

            #region 方法

            /// <summary>
            /// Ordering uses only Index; the other fields take no part in sorting.
            /// </summary>
            public int CompareTo(KizGoodsGroupItem other)
            {
                return Index.CompareTo(other.Index);
            }

            #endregion 方法
        }

        #endregion 方法
    }
}
