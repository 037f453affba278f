/*
 * Edits one markup scale in a modal dialog: its priority, markup percent, minimum and maximum
 * percent, the rule that combines its conditions, a supplier-markup flag and a list of pricing
 * conditions. A caller must run one of the Initialize overloads before showing the form, either
 * passing objects in or passing ids and an edit mode so the data is loaded through
 * PRICING_ADPRICE_SCALE_BL. Add, edit, copy and delete change only the in-memory condition list,
 * each through a PricingConditionForm dialog. The OK button runs Save, which copies the fields
 * back, validates them and hands the scale, its conditions and all their ids to the business layer
 * in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.CommonEx.Controls;
using ralraRex.Controls;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.Pricing.Client.AdpriceScale
{
	public class AdpriceScaleForm : Form
	{
		/// <summary>
		/// Scale being edited; set by Initialize and overwritten field by field in Save, so a
		/// caller holding the same object sees the form's values after Save, even when validation
		/// then fails.
		/// </summary>
		private ralraRex.Pricing.BusinessObjects.PRICING_ADPRICE_SCALE _adpriceScale;

		/// <summary>
		/// Working copy of the conditions, bound to lbConditions; the toolbar handlers add and
		/// remove items here and Save passes the whole list.
		/// </summary>
		private List<ralraRex.Pricing.BusinessObjects.PRICING_CONDITION> _conditions;

		/// <summary>
		/// The list box's DisplayMember from the designer, kept so UpdateListBox can restore it
		/// after rebinding.
		/// </summary>
		private readonly string _displayMember;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Панель кнопок "Сохранить" и "Отменить"
		/// </summary>
		private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;

		/// <summary>
		/// Надпись к элементу управления <see cref="edtPriority" />
		/// </summary>
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;

		/// <summary>
		/// Поле ввода данных для свойства <see cref="PRICING_ADPRICE_SCALE.PRIORITY" />
		/// </summary>
		private ralraRex.Controls.NewControls.ralraRexNumericEdit edtPriority;

		/// <summary>
		/// Поле ввода данных для свойства <see cref="PRICING_ADPRICE_SCALE.ADPRICE_PERCENT" />
		/// </summary>
		private ralraRex.Controls.NewControls.ralraRexNumericEdit edtPercent;

		/// <summary>
		/// Надпись к элементу управления <see cref="edtPercent" />
		/// </summary>
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;

		/// <summary>
		/// Признак: учитывать % наценки оптовой цены
		/// </summary>
		private CheckBox chbIncludeSupplierAdprice;

		private ralraRex.CommonEx.Controls.ralraRexNumericBox edtMaxPercent;

		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel5;

		private ralraRex.CommonEx.Controls.ralraRexNumericBox edtMinPercent;

		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel6;

		/// <summary>
		/// Its Text is reused in Check's error message when neither radio button is checked.
		/// </summary>
		private GroupBox gbMethod;

		private RadioButton rbOr;

		private RadioButton rbAnd;

		private GroupBox groupBox2;

		/// <summary>
		/// Shows each condition's TEXT; its selection drives which toolbar buttons are enabled.
		/// </summary>
		private ListBox lbConditions;

		private ToolStrip toolStrip1;

		private ToolStripButton btnAdd;

		private ToolStripButton btnEdit;

		private ToolStripButton btnCopy;

		private ToolStripButton btnDelete;

		public AdpriceScaleForm()
		{
			InitializeComponent();
			lbConditions.SelectedValueChanged += LbConditionsOnSelectedValueChanged;
			ucButtonsPanel.ButtonOkClick += ButtonOkOnClick;
			// Read after InitializeComponent, so this captures the designer value "TEXT".
			_displayMember = lbConditions.DisplayMember;
		}

		/// <summary>
		/// The dialog stays open when Save returns false, leaving the user on the field Check
		/// focused.
		/// </summary>
		private void ButtonOkOnClick(object sender, System.EventArgs eventArgs)
		{
			if (Save())
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Edit, copy and delete need a selected condition, so they are enabled only while one is
		/// selected.
		/// </summary>
		private void LbConditionsOnSelectedValueChanged(object sender, System.EventArgs eventArgs)
		{
			bool enabled = lbConditions.SelectedItem != null;
			btnEdit.Enabled = enabled;
			btnEdit.Enabled = enabled;
			btnCopy.Enabled = enabled;
			btnDelete.Enabled = enabled;
		}

		/// <summary>
		/// Throws on a null scale; null conditions give an empty list. The passed conditions are
		/// copied into a new list, but the condition objects themselves are shared and edited in
		/// place.
		/// </summary>
		public void Initialize(ralraRex.Pricing.BusinessObjects.PRICING_ADPRICE_SCALE adpriceScale, IEnumerable<ralraRex.Pricing.BusinessObjects.PRICING_CONDITION> conditions, string typeName = null)
		{
			if (adpriceScale == null)
			{
				throw new System.ArgumentNullException("adpriceScale");
			}
			_adpriceScale = adpriceScale;
			_conditions = new List<ralraRex.Pricing.BusinessObjects.PRICING_CONDITION>();
			if (conditions != null)
			{
				_conditions.AddRange(conditions);
			}
			edtPriority.Value = _adpriceScale.PRIORITY;
			edtPercent.Value = _adpriceScale.ADPRICE_PERCENT;
			edtMinPercent.Value = _adpriceScale.MIN_PERCENT;
			edtMaxPercent.Value = _adpriceScale.MAX_PERCENT;
			// CONDITION_METHOD is matched against "И" and "ИЛИ" ignoring case; any other value
			// leaves both radios unchecked, overriding the designer default, and Check then
			// refuses to save.
			rbAnd.Checked = "И".Equals(_adpriceScale.CONDITION_METHOD, System.StringComparison.CurrentCultureIgnoreCase);
			rbOr.Checked = "ИЛИ".Equals(_adpriceScale.CONDITION_METHOD, System.StringComparison.CurrentCultureIgnoreCase);
			chbIncludeSupplierAdprice.Checked = _adpriceScale.INCLUDE_SUPPLIER_ADPRICE;
			lbConditions.DataSource = _conditions;
			// Called directly to set the toolbar buttons for the freshly bound list.
			LbConditionsOnSelectedValueChanged(null, null);
			// A non-blank typeName is appended to the caption, e.g. "Шкала наценок, тип шкалы
			// 'X'".
			if (!string.IsNullOrWhiteSpace(typeName))
			{
				Text = string.Format("{0}, тип шкалы '{1}'", Text, typeName);
			}
		}

		/// <summary>
		/// EEditMode.None starts a blank scale of the given type with no conditions; other modes
		/// load the scale and its conditions by idScale.
		/// </summary>
		public void Initialize(long idScale, long idScaleType, EEditMode editMode)
		{
			if (editMode == EEditMode.None)
			{
				Initialize(new ralraRex.Pricing.BusinessObjects.PRICING_ADPRICE_SCALE
				{
					ID_PRICING_ADPRICE_SCALE_TYPE = idScaleType
				}, null, null);
				return;
			}
			PRICING_ADPRICE_SCALE_BL bl = (PRICING_ADPRICE_SCALE_BL)BLProvider.Instance.GetBL(typeof(PRICING_ADPRICE_SCALE_BL));
			ralraRex.Pricing.BusinessObjects.PRICING_ADPRICE_SCALE adpriceScale = (ralraRex.Pricing.BusinessObjects.PRICING_ADPRICE_SCALE)bl.GetObject(new ralraRex.Common.Params.ParamSet("ID_PRICING_ADPRICE_SCALE", idScale));
			List<ralraRex.Pricing.BusinessObjects.PRICING_CONDITION> conditions = bl.LoadPricingConditions(idScale);
			// In copy mode the loaded scale and each condition lose their ids, and each
			// condition's link to the scale is zeroed, while all other values are kept.
			if (editMode == EEditMode.Copy)
			{
				adpriceScale.ID_PRICING_ADPRICE_SCALE = 0L;
				adpriceScale.ID_PRICING_ADPRICE_SCALE_GLOBAL = new System.Guid();
				foreach (ralraRex.Pricing.BusinessObjects.PRICING_CONDITION item in conditions)
				{
					item.ID_PRICING_CONDITION = 0L;
					item.ID_PRICING_ADPRICE_SCALE = 0L;
				}
			}
			Initialize(adpriceScale, conditions, null);
		}

		/// <summary>
		/// Messages are prepended, so the text lists failures in reverse check order, and the
		/// focused control is the last failing one, which is also the first line shown. Example:
		/// percent 0, priority 0, a method chosen gives two lines, priority first, and focus on
		/// edtPriority.
		/// </summary>
		private bool Check(PRICING_ADPRICE_SCALE_BL bl)
		{
			StringBuilder stringBuilder = new StringBuilder();
			Control control = null;
			if (edtPercent.Value <= new decimal(0))
			{
				stringBuilder.Insert(0, "Поле не заполнено: \"Процент наценки\"\r\n");
				control = edtPercent;
			}
			if (edtPriority.Value <= new decimal(0))
			{
				stringBuilder.Insert(0, "Поле не заполнено: \"Приоритет\"\r\n");
				control = edtPriority;
			}
			if (!rbAnd.Checked && !rbOr.Checked)
			{
				stringBuilder.Insert(0, string.Format("Поле не заполнено: \"{0}\"\r\n", gbMethod.Text));
				control = gbMethod;
			}
			if (control != null)
			{
				MessageBox.Show(stringBuilder.ToString(), "Ошибка заполнения полей", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				control.Focus();
				return false;
			}
			// Runs only after the required fields pass; the scale's own id is passed along with
			// its type, so a priority already used by another scale of the same type is refused.
			if (bl.ExistsPriority(System.Convert.ToInt32(edtPriority.Value), _adpriceScale.ID_PRICING_ADPRICE_SCALE, _adpriceScale.ID_PRICING_ADPRICE_SCALE_TYPE))
			{
				MessageBox.Show("Такое значение приоритета уже используется. Выберите другое", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				edtPriority.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fields are written into the scale before Check runs; the condition ids from every
		/// condition are flattened into one list for SaveAdpriceScale.
		/// </summary>
		public bool Save()
		{
			_adpriceScale.PRIORITY = (int)edtPriority.Value;
			_adpriceScale.ADPRICE_PERCENT = edtPercent.Value;
			_adpriceScale.MIN_PERCENT = edtMinPercent.Value;
			_adpriceScale.MAX_PERCENT = edtMaxPercent.Value;
			// Anything but And is stored as "ИЛИ", which Check guarantees means the Or button.
			_adpriceScale.CONDITION_METHOD = ((rbAnd.Checked ? "И" : "ИЛИ"));
			_adpriceScale.INCLUDE_SUPPLIER_ADPRICE = chbIncludeSupplierAdprice.Checked;
			PRICING_ADPRICE_SCALE_BL bl = (PRICING_ADPRICE_SCALE_BL)BLProvider.Instance.GetBL(typeof(PRICING_ADPRICE_SCALE_BL));
			if (!Check(bl))
			{
				return false;
			}
			bl.SaveAdpriceScale(_adpriceScale, _conditions, (from condition in _conditions
			from id in condition.Ids
			select id).ToList());
			return true;
		}

		/// <summary>
		/// Returns true only when the condition dialog closes with OK; the condition object is
		/// handed over directly, not a copy.
		/// </summary>
		private bool ShowForm(ralraRex.Pricing.BusinessObjects.PRICING_CONDITION condition)
		{
			bool result;
			using (PricingConditionForm pricingConditionForm = new PricingConditionForm())
			{
				pricingConditionForm.ShowInTaskbar = false;
				pricingConditionForm.Initialize(condition, "PRICING_ADPRICE_SCALE", true);
				result = (pricingConditionForm.ShowDialog() == System.Windows.Forms.DialogResult.OK);
			}
			return result;
		}

		/// <summary>
		/// The new condition points at the current scale id, gets a fresh global id and an empty id
		/// list, and joins the list only if the dialog returns OK.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			ralraRex.Pricing.BusinessObjects.PRICING_CONDITION condition = new ralraRex.Pricing.BusinessObjects.PRICING_CONDITION
			{
				ID_PRICING_ADPRICE_SCALE = _adpriceScale.ID_PRICING_ADPRICE_SCALE,
				ID_PRICING_CONDITION_GLOBAL = System.Guid.NewGuid(),
				Ids = new List<ralraRex.Pricing.BusinessObjects.PRICING_CONDITION_IDS>()
			};
			if (ShowForm(condition))
			{
				_conditions.Add(condition);
				UpdateListBox();
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (ShowForm((ralraRex.Pricing.BusinessObjects.PRICING_CONDITION)lbConditions.SelectedItem))
			{
				UpdateListBox();
			}
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// Cloned, then given a new Ids list of copied ids, so changes to the copy's ids leave
			// the original's list and ids intact. Each id is then retagged with the copy's ids.
			ralraRex.Pricing.BusinessObjects.PRICING_CONDITION condition = (ralraRex.Pricing.BusinessObjects.PRICING_CONDITION)((DomainObject)((ralraRex.Pricing.BusinessObjects.PRICING_CONDITION)lbConditions.SelectedItem)).Clone();
			// A zero id and a fresh global id make the clone distinct from its source; like Add,
			// it joins the list only after OK.
			condition.ID_PRICING_CONDITION = 0L;
			condition.ID_PRICING_CONDITION_GLOBAL = System.Guid.NewGuid();
			condition.Ids = condition.Ids.Select(item => new ralraRex.Pricing.BusinessObjects.PRICING_CONDITION_IDS { IdAsLong = item.IdAsLong, ID = item.ID, NAME = item.NAME }).ToList();
			foreach (ralraRex.Pricing.BusinessObjects.PRICING_CONDITION_IDS id in condition.Ids)
			{
				id.ID_PRICING_CONDITION = condition.ID_PRICING_CONDITION;
				id.ID_PRICING_CONDITION_GLOBAL = condition.ID_PRICING_CONDITION_GLOBAL;
			}
			if (ShowForm(condition))
			{
				_conditions.Add(condition);
				UpdateListBox();
			}
		}

		/// <summary>
		/// Asks for confirmation using the condition's TEXT; answering anything but Yes leaves the
		/// list unchanged.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			ralraRex.Pricing.BusinessObjects.PRICING_CONDITION condition = (ralraRex.Pricing.BusinessObjects.PRICING_CONDITION)lbConditions.SelectedItem;
			if (MessageBox.Show(string.Format("Вы действительно хотите удалить '{0}'?", condition.TEXT), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
			{
				return;
			}
			_conditions.Remove(condition);
			UpdateListBox();
		}

		/// <summary>
		/// A List does not report changes, so the source is cleared and rebound to show added or
		/// removed items; clearing the source also resets DisplayMember, which is why it is
		/// restored afterwards.
		/// </summary>
		private void UpdateListBox()
		{
			lbConditions.DataSource = null;
			lbConditions.DataSource = _conditions;
			lbConditions.DisplayMember = _displayMember;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The int[4] arrays are decimal bit layouts: a low word of 99999 gives
		/// priority and percent a maximum of 99999, and a flags word of 131072 sets scale 2, giving
		/// min and max percent a starting value of 0.00.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdpriceScaleForm));
			ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
			ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(components);
			edtPriority = new ralraRex.Controls.NewControls.ralraRexNumericEdit(components);
			edtPercent = new ralraRex.Controls.NewControls.ralraRexNumericEdit(components);
			ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(components);
			chbIncludeSupplierAdprice = new System.Windows.Forms.CheckBox();
			edtMaxPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			ralraRexLabel5 = new ralraRex.Controls.NewControls.ralraRexLabel(components);
			edtMinPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			ralraRexLabel6 = new ralraRex.Controls.NewControls.ralraRexLabel(components);
			gbMethod = new System.Windows.Forms.GroupBox();
			rbOr = new System.Windows.Forms.RadioButton();
			rbAnd = new System.Windows.Forms.RadioButton();
			groupBox2 = new System.Windows.Forms.GroupBox();
			lbConditions = new System.Windows.Forms.ListBox();
			toolStrip1 = new System.Windows.Forms.ToolStrip();
			btnAdd = new System.Windows.Forms.ToolStripButton();
			btnEdit = new System.Windows.Forms.ToolStripButton();
			btnCopy = new System.Windows.Forms.ToolStripButton();
			btnDelete = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)edtPriority).BeginInit();
			((System.ComponentModel.ISupportInitialize)edtPercent).BeginInit();
			gbMethod.SuspendLayout();
			groupBox2.SuspendLayout();
			toolStrip1.SuspendLayout();
			base.SuspendLayout();
			ucButtonsPanel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			ucButtonsPanel.Location = new System.Drawing.Point(12, 367);
			ucButtonsPanel.Name = "ucButtonsPanel";
			ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
			ucButtonsPanel.TabIndex = 11;
			ucButtonsPanel.TextButton1 = "&Сохранить";
			ucButtonsPanel.TextButton2 = "&Отменить";
			ralraRexLabel1.AutoSize = true;
			ralraRexLabel1.Location = new System.Drawing.Point(12, 9);
			ralraRexLabel1.Name = "ralraRexLabel1";
			ralraRexLabel1.Size = new System.Drawing.Size(64, 13);
			ralraRexLabel1.TabIndex = 0;
			ralraRexLabel1.Text = "Приоритет:";
			edtPriority.DataMember = "PRIORITY";
			edtPriority.Location = new System.Drawing.Point(15, 25);
			ralraRex.Controls.NewControls.ralraRexNumericEdit priorityEdit = edtPriority;
			int[] priorityMaximumBits = new int[4];
			priorityMaximumBits[0] = 99999;
			priorityEdit.Maximum = new decimal(priorityMaximumBits);
			edtPriority.Name = "edtPriority";
			edtPriority.Size = new System.Drawing.Size(191, 20);
			edtPriority.TabIndex = 1;
			edtPercent.DataMember = "ADPRICE_PERCENT";
			edtPercent.DecimalPlaces = 2;
			edtPercent.Location = new System.Drawing.Point(339, 25);
			ralraRex.Controls.NewControls.ralraRexNumericEdit percentEdit = edtPercent;
			int[] percentMaximumBits = new int[4];
			percentMaximumBits[0] = 99999;
			percentEdit.Maximum = new decimal(percentMaximumBits);
			edtPercent.Name = "edtPercent";
			edtPercent.Size = new System.Drawing.Size(191, 20);
			edtPercent.TabIndex = 4;
			edtPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			ralraRexLabel2.AutoSize = true;
			ralraRexLabel2.Location = new System.Drawing.Point(336, 9);
			ralraRexLabel2.Name = "ralraRexLabel2";
			ralraRexLabel2.Size = new System.Drawing.Size(98, 13);
			ralraRexLabel2.TabIndex = 3;
			ralraRexLabel2.Text = "Процент наценки:";
			chbIncludeSupplierAdprice.AutoSize = true;
			chbIncludeSupplierAdprice.Location = new System.Drawing.Point(15, 148);
			chbIncludeSupplierAdprice.Name = "chbIncludeSupplierAdprice";
			chbIncludeSupplierAdprice.Size = new System.Drawing.Size(464, 17);
			chbIncludeSupplierAdprice.TabIndex = 9;
			chbIncludeSupplierAdprice.Text = "Учитывать % наценки оптовый, при контроле превышения максимального % наценки";
			chbIncludeSupplierAdprice.UseVisualStyleBackColor = true;
			edtMaxPercent.DecimalPlaces = 2;
			edtMaxPercent.DecimalSeparator = '.';
			edtMaxPercent.Location = new System.Drawing.Point(339, 113);
			edtMaxPercent.MaxLength = 18;
			edtMaxPercent.Name = "edtMaxPercent";
			edtMaxPercent.Nullable = false;
			edtMaxPercent.Positive = true;
			edtMaxPercent.Size = new System.Drawing.Size(191, 20);
			edtMaxPercent.TabIndex = 8;
			edtMaxPercent.Text = "0.00";
			edtMaxPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			edtMaxPercent.ThousandSeparator = ' ';
			edtMaxPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.None;
			ralraRex.CommonEx.Controls.ralraRexNumericBox maxPercentBox = edtMaxPercent;
			int[] maxPercentValueBits = new int[4];
			maxPercentValueBits[3] = 131072;
			maxPercentBox.Value = new decimal(maxPercentValueBits);
			ralraRexLabel5.AutoSize = true;
			ralraRexLabel5.Location = new System.Drawing.Point(336, 97);
			ralraRexLabel5.Name = "ralraRexLabel5";
			ralraRexLabel5.Size = new System.Drawing.Size(118, 13);
			ralraRexLabel5.TabIndex = 7;
			ralraRexLabel5.Text = "Предельный процент:";
			edtMinPercent.DecimalPlaces = 2;
			edtMinPercent.DecimalSeparator = '.';
			edtMinPercent.Location = new System.Drawing.Point(339, 70);
			edtMinPercent.MaxLength = 18;
			edtMinPercent.Name = "edtMinPercent";
			edtMinPercent.Nullable = false;
			edtMinPercent.Positive = true;
			edtMinPercent.Size = new System.Drawing.Size(191, 20);
			edtMinPercent.TabIndex = 6;
			edtMinPercent.Text = "0.00";
			edtMinPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			edtMinPercent.ThousandSeparator = ' ';
			edtMinPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.None;
			ralraRex.CommonEx.Controls.ralraRexNumericBox minPercentBox = edtMinPercent;
			int[] minPercentValueBits = new int[4];
			minPercentValueBits[3] = 131072;
			minPercentBox.Value = new decimal(minPercentValueBits);
			ralraRexLabel6.AutoSize = true;
			ralraRexLabel6.Location = new System.Drawing.Point(336, 54);
			ralraRexLabel6.Name = "ralraRexLabel6";
			ralraRexLabel6.Size = new System.Drawing.Size(127, 13);
			ralraRexLabel6.TabIndex = 5;
			ralraRexLabel6.Text = "Минимальный процент:";
			gbMethod.Controls.Add(rbOr);
			gbMethod.Controls.Add(rbAnd);
			gbMethod.Location = new System.Drawing.Point(15, 54);
			gbMethod.Name = "gbMethod";
			gbMethod.Size = new System.Drawing.Size(312, 79);
			gbMethod.TabIndex = 2;
			gbMethod.TabStop = false;
			gbMethod.Text = " Правило объединения условий: ";
			rbOr.AutoSize = true;
			rbOr.Location = new System.Drawing.Point(6, 46);
			rbOr.Name = "rbOr";
			rbOr.Size = new System.Drawing.Size(295, 17);
			rbOr.TabIndex = 1;
			rbOr.Text = "Применять, если хотя бы одно условие выполняется";
			rbOr.UseVisualStyleBackColor = true;
			rbAnd.AutoSize = true;
			rbAnd.Checked = true;
			rbAnd.Location = new System.Drawing.Point(6, 22);
			rbAnd.Name = "rbAnd";
			rbAnd.Size = new System.Drawing.Size(249, 17);
			rbAnd.TabIndex = 0;
			rbAnd.TabStop = true;
			rbAnd.Text = "Применять, если все условия выполняются";
			rbAnd.UseVisualStyleBackColor = true;
			groupBox2.Controls.Add(lbConditions);
			groupBox2.Controls.Add(toolStrip1);
			groupBox2.Location = new System.Drawing.Point(15, 171);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(515, 189);
			groupBox2.TabIndex = 10;
			groupBox2.TabStop = false;
			groupBox2.Text = "Условия";
			lbConditions.DisplayMember = "TEXT";
			lbConditions.Dock = System.Windows.Forms.DockStyle.Fill;
			lbConditions.FormattingEnabled = true;
			lbConditions.Location = new System.Drawing.Point(3, 41);
			lbConditions.Name = "lbConditions";
			lbConditions.Size = new System.Drawing.Size(509, 145);
			lbConditions.TabIndex = 1;
			lbConditions.ValueMember = "ID_PRICING_CONDITION";
			toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				btnAdd,
				btnEdit,
				btnCopy,
				btnDelete
			});
			toolStrip1.Location = new System.Drawing.Point(3, 16);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new System.Drawing.Size(509, 25);
			toolStrip1.TabIndex = 0;
			toolStrip1.Text = "toolStrip1";
			btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnAdd.Image = (System.Drawing.Image)resources.GetObject("btnAdd.Image");
			btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnAdd.Name = "btnAdd";
			btnAdd.Size = new System.Drawing.Size(23, 22);
			btnAdd.Text = "toolStripButton1";
			btnAdd.ToolTipText = "Добавить";
			btnAdd.Click += new System.EventHandler(btnAdd_Click);
			btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnEdit.Image = (System.Drawing.Image)resources.GetObject("btnEdit.Image");
			btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnEdit.Name = "btnEdit";
			btnEdit.Size = new System.Drawing.Size(23, 22);
			btnEdit.Text = "toolStripButton2";
			btnEdit.ToolTipText = "Редактировать";
			btnEdit.Click += new System.EventHandler(btnEdit_Click);
			btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnCopy.Image = (System.Drawing.Image)resources.GetObject("btnCopy.Image");
			btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnCopy.Name = "btnCopy";
			btnCopy.Size = new System.Drawing.Size(23, 22);
			btnCopy.Text = "toolStripButton3";
			btnCopy.ToolTipText = "Копировать";
			btnCopy.Click += new System.EventHandler(btnCopy_Click);
			btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnDelete.Image = (System.Drawing.Image)resources.GetObject("btnDelete.Image");
			btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnDelete.Name = "btnDelete";
			btnDelete.Size = new System.Drawing.Size(23, 22);
			btnDelete.Text = "toolStripButton4";
			btnDelete.ToolTipText = "Удалить";
			btnDelete.Click += new System.EventHandler(btnDelete_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(544, 410);
			base.Controls.Add(groupBox2);
			base.Controls.Add(gbMethod);
			base.Controls.Add(edtMinPercent);
			base.Controls.Add(ralraRexLabel6);
			base.Controls.Add(chbIncludeSupplierAdprice);
			base.Controls.Add(edtMaxPercent);
			base.Controls.Add(ralraRexLabel5);
			base.Controls.Add(edtPercent);
			base.Controls.Add(ralraRexLabel2);
			base.Controls.Add(edtPriority);
			base.Controls.Add(ralraRexLabel1);
			base.Controls.Add(ucButtonsPanel);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.Name = "AdpriceScaleForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Шкала наценок";
			((System.ComponentModel.ISupportInitialize)edtPriority).EndInit();
			((System.ComponentModel.ISupportInitialize)edtPercent).EndInit();
			gbMethod.ResumeLayout(false);
			gbMethod.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
