/*
 * Implements IBaseFormMethods for a BaseForm that edits an ATTRIBUTE: its name, value type,
 * sequence and, for enumerations, the list of values. Object2Control fills the controls from the
 * object, SetControlsState enables them, Control2Object writes them back and ValidateObject hands
 * the check to the AttributeController held in _controller. The values box is enabled only when
 * editing is allowed and the selected type is ENUM, whether that state comes from SetControlsState
 * or from a type change.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server.Attribute;

namespace ralraRex.Dictionary.Client.Attribute
{
    /// <summary>
    /// Форма редактирования дополнительного свойства: наименование, тип значения, порядок и,
    /// для перечисления, его значения (по одному в строке).
    /// </summary>
    public partial class AttributeForm : BaseForm, IBaseFormMethods
    {
        public AttributeForm()
        {
            InitializeComponent();
            cbType.DisplayMember = "Name";
            cbType.ValueMember = "Code";
            // The combo shows each type's Name and yields its Code as SelectedValue.
            cbType.DataSource = AttributeSingleton.InitValueTypes();
            // Because cbType.Enabled is included, changing the type never unlocks the values box
            // while the form is read-only.
            cbType.SelectedIndexChanged += (sender, e) => tbItems.Enabled = cbType.Enabled && IsEnum;
        }

        /// <summary>
        /// Свойство строк документов (а не самих объектов).
        /// </summary>
        public bool IsForItems { get; set; }

        private bool IsEnum
        {
            // A null SelectedValue gives false, so no selection counts as not ENUM.
            get { return (string)cbType.SelectedValue == "ENUM"; }
        }

        #region IBaseFormMethods Implementation

        public void Object2Control(IBusinessObject editObject)
        {
            var attr = (ATTRIBUTE)editObject;
            tbName.Text = attr.NAME;
            // A null TYPE leaves the combo on whatever it already shows.
            if (attr.TYPE != null)
                cbType.SelectedValue = attr.TYPE;
            // NumericUpDown throws if SEQUENCE falls outside 0..100000.
            neSequence.Value = attr.SEQUENCE;
            // Items already set on the object take priority; otherwise the values come from
            // GetEnumValues.
            IEnumerable<string> items = attr.Items ?? attr.GetEnumValues();
            tbItems.Lines = items.ToArray();
        }

        public void SetControlsState(bool canModify)
        {
            tbName.Enabled = canModify;
            cbType.Enabled = canModify;
            neSequence.Enabled = canModify;
            tbItems.Enabled = canModify && IsEnum;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var attr = (ATTRIBUTE)editObject;
            attr.NAME = tbName.Text.Trim();
            attr.TYPE = (string)cbType.SelectedValue;
            attr.SEQUENCE = (int)neSequence.Value;
            // Lines " red ", "" and "blue" become ["red", "blue"]. Types other than ENUM always
            // get an empty list, so old values are dropped.
            attr.Items = IsEnum
                ? tbItems.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToList()
                : new List<string>();
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Throws InvalidCastException if _controller is not an AttributeController.
            return ((AttributeController)_controller).Validate(editObject);
        }

        public string DocumentType
        {
            get { return IsForItems ? "Свойство строк документов" : "Дополнительное свойство"; }
        }

        #endregion
    }
}
