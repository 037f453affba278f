/*
 * Form for editing a LgotaRecipeServiceSettings object inside the BaseForm framework. The
 * constructor lays out caption rows, checkboxes, two enum combo boxes and a store multi-select
 * from top to bottom. Object2Control copies the settings into these controls, Control2Object
 * copies them back, and ValidateObject hands the check to the form's controller. Each checkbox and
 * combo maps to one settings property, so a new property needs a field, a layout call and a line
 * in both copy methods. SetControlsState switches the whole editor between read-only and editable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core.LgotaRecipeSettings
{
    /// <summary>
    /// Настройки обмена с сервисом льготных рецептов: адрес и ид клиента, виды обмена, действия
    /// с перемещениями по ГК, документы на основании заказов и склады обмена.
    /// </summary>
    public class LgotaRecipeSettingsForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// The order of the fields has no effect on screen; the order of the calls in the
        /// constructor sets the layout.
        /// </summary>
        private readonly TextBox txtUrl = new TextBox();
        private readonly TextBox txtClientId = new TextBox();
        private readonly CheckBox chkRecipeExchange = new CheckBox();
        private readonly CheckBox chkSendRemain = new CheckBox();
        private readonly CheckBox chkLoadMedAppointments = new CheckBox();
        private readonly CheckBox chkGetGosContract = new CheckBox();
        private readonly CheckBox chkShipmentAndOrderExchange = new CheckBox();
        private readonly CheckBox chkGetSupplierOfferAndAgreement = new CheckBox();
        private readonly CheckBox chkRecipeReserve = new CheckBox();
        private readonly CheckBox chkReplicationInfoExchange = new CheckBox();
        private readonly CheckBox chkGetRecipeReestr = new CheckBox();
        private readonly ComboBox cbMovementGKAction = new ComboBox();
        private readonly ComboBox cbDocumentOnBasisOrders = new ComboBox();
        /// <summary>
        /// Holds the selected stores; it is filled from settings.Stores and copied back into it.
        /// </summary>
        private readonly UCPluginMultiSelect ucStores = new UCPluginMultiSelect();

        public LgotaRecipeSettingsForm()
        {
            // Layout is suspended while the controls are added and resumed without an immediate
            // layout pass.
            SuspendLayout();
            Text = "Настройки сервиса льготных рецептов";
            ClientSize = new Size(622, 470);

            // This is the running top coordinate: each AddRow moves it down 26 pixels and each
            // AddCheck 22. It goes from 10 to 36 and 62 after the two text rows, to 260 after the
            // nine checks, and to 312 after the two combo rows, where the store list starts.
            int y = 10;
            AddRow("URL сервиса:", txtUrl, ref y);
            AddRow("Ид клиента:", txtClientId, ref y);
            AddCheck(chkRecipeExchange, "Обмен рецептами", ref y);
            AddCheck(chkSendRemain, "Передавать остатки", ref y);
            AddCheck(chkLoadMedAppointments, "Загружать назначения врачей", ref y);
            AddCheck(chkGetGosContract, "Получать госконтракты", ref y);
            AddCheck(chkShipmentAndOrderExchange, "Обмен отгрузками и заказами", ref y);
            AddCheck(chkGetSupplierOfferAndAgreement, "Получать предложения и соглашения поставщиков", ref y);
            AddCheck(chkRecipeReserve, "Бронирование рецептов", ref y);
            AddCheck(chkReplicationInfoExchange, "Обмен сведениями о репликации", ref y);
            AddCheck(chkGetRecipeReestr, "Получать реестр рецептов", ref y);
            // FillCombo sets the drop-down style and data, and AddRow sets position and size, so
            // the two calls touch different properties.
            FillCombo(cbMovementGKAction, typeof(MovementGKAction));
            AddRow("Перемещения по ГК:", cbMovementGKAction, ref y);
            FillCombo(cbDocumentOnBasisOrders, typeof(DocumentOnBasisOrders));
            AddRow("Документ по заказу:", cbDocumentOnBasisOrders, ref y);

            ucStores.Caption = "Склады";
            ucStores.Location = new Point(10, y);
            // The list reaches down to 5 pixels above the base form's pBottom, so with y at 312
            // its height is pBottom.Top minus 317. Anchoring on all sides keeps that gap when the
            // form is resized.
            ucStores.Size = new Size(600, pBottom.Top - y - 5);
            ucStores.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(ucStores);
            ResumeLayout(false);
        }

        /// <summary>
        /// Adds a caption label at x=10, placed 3 pixels lower than the row, and places the editor
        /// at x=165, stretching right with the form.
        /// </summary>
        private void AddRow(string caption, Control editor, ref int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), Size = new Size(150, 18) });
            editor.Location = new Point(165, y);
            editor.Size = new Size(445, 20);
            editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(editor);
            y += 26;
        }

        /// <summary>
        /// Checkboxes carry their own caption, so they get no label and sit in the editor column at
        /// x=165.
        /// </summary>
        private void AddCheck(CheckBox check, string caption, ref int y)
        {
            check.Text = caption;
            check.Location = new Point(165, y);
            check.Size = new Size(445, 20);
            Controls.Add(check);
            y += 22;
        }

        /// <summary>
        /// Binds the combo to pairs of an enum value and its description text. Because ValueMember
        /// is Key, SelectedValue is the enum value itself, which Object2Control sets and
        /// Control2Object casts back.
        /// </summary>
        private static void FillCombo(ComboBox combo, Type enumType)
        {
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.DisplayMember = "Value";
            combo.ValueMember = "Key";
            var items = new List<KeyValuePair<Enum, string>>();
            foreach (Enum value in Enum.GetValues(enumType))
                items.Add(new KeyValuePair<Enum, string>(value, EnumDescriptionAttribute.GetEnumDescription(value)));
            combo.DataSource = items;
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Настройки сервиса льготных рецептов"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // The cast throws if the base form passes another business object type.
            var settings = (LgotaRecipeServiceSettings)editObject;
            txtUrl.Text = settings.Url;
            txtClientId.Text = settings.ClientId;
            chkRecipeExchange.Checked = settings.RecipeExchange;
            chkSendRemain.Checked = settings.SendRemain;
            chkLoadMedAppointments.Checked = settings.LoadMedAppointments;
            chkGetGosContract.Checked = settings.GetGosContract;
            chkShipmentAndOrderExchange.Checked = settings.ShipmentAndOrderExchange;
            chkGetSupplierOfferAndAgreement.Checked = settings.GetSupplierOfferAndAgreement;
            chkRecipeReserve.Checked = settings.RecipeReserve;
            chkReplicationInfoExchange.Checked = settings.ReplicationInfoExchange;
            chkGetRecipeReestr.Checked = settings.GetRecipeReestr;
            // Selection works by matching the boxed enum value against the Key of each pair.
            cbMovementGKAction.SelectedValue = settings.MovementGKAction;
            cbDocumentOnBasisOrders.SelectedValue = settings.DocumentOnBasisOrders;
            // The store list is configured for STORE and emptied before the settings' stores are
            // added, so reloading replaces the list rather than appending to it.
            ucStores.SetPluginControl("STORE");
            ucStores.Clear();
            foreach (DataRowItem store in settings.Stores)
                ucStores.AddRowItem(store);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var settings = (LgotaRecipeServiceSettings)editObject;
            settings.Url = txtUrl.Text.Trim();
            settings.ClientId = txtClientId.Text.Trim();
            settings.RecipeExchange = chkRecipeExchange.Checked;
            settings.SendRemain = chkSendRemain.Checked;
            settings.LoadMedAppointments = chkLoadMedAppointments.Checked;
            settings.GetGosContract = chkGetGosContract.Checked;
            settings.ShipmentAndOrderExchange = chkShipmentAndOrderExchange.Checked;
            settings.GetSupplierOfferAndAgreement = chkGetSupplierOfferAndAgreement.Checked;
            settings.RecipeReserve = chkRecipeReserve.Checked;
            settings.ReplicationInfoExchange = chkReplicationInfoExchange.Checked;
            settings.GetRecipeReestr = chkGetRecipeReestr.Checked;
            // A combo with nothing selected leaves the settings' current value unchanged.
            if (cbMovementGKAction.SelectedValue != null)
                settings.MovementGKAction = (MovementGKAction)cbMovementGKAction.SelectedValue;
            if (cbDocumentOnBasisOrders.SelectedValue != null)
                settings.DocumentOnBasisOrders = (DocumentOnBasisOrders)cbDocumentOnBasisOrders.SelectedValue;
            // The stores collection is emptied and refilled in the editor's order, which replaces
            // the stored list entirely.
            settings.Stores.Clear();
            settings.Stores.AddRange(ucStores.Items);
        }

        public void SetControlsState(bool canModify)
        {
            // Only direct children of the form are visited. Labels stay enabled, and pBottom is
            // left as it is.
            foreach (Control control in Controls)
            {
                if (control != pBottom && !(control is Label))
                    control.Enabled = canModify;
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // _controller must be a LgotaRecipeSettingsObjectController; any other type makes the
            // cast throw.
            return ((LgotaRecipeSettingsObjectController)_controller).ValidateObject(editObject);
        }

        #endregion
    }
}
