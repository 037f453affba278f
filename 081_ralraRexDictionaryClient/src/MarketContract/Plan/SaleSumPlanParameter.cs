/*
 * One editable table row of a sale-sum plan, holding a member id with its display name, a group
 * flag and a sum. Id, IsGroup and Summ carry XML attributes, and MemberName does not. Validation
 * and IDataErrorInfo errors are delegated to an ItemValidator bound to this row.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    [Serializable]
    public class SaleSumPlanParameter : ITableEditorItem, IValidatableItem, IDataErrorInfo
    {
        private readonly ItemValidator _itemValidator;

        public SaleSumPlanParameter()
        {
            // The validator is given this instance at construction, before any property is set,
            // and is kept for the row's lifetime.
            _itemValidator = new ItemValidator(this);
        }

        [XmlProperty]
        [XmlElement]
        public Guid Id { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Участники")]
        public string MemberName { get; set; }

        [XmlElement]
        [XmlProperty]
        public bool IsGroup { get; set; }

        [XmlElement]
        [System.ComponentModel.DataAnnotations.Display(Name = "Сумма")]
        [XmlProperty]
        [Description]
        public decimal Summ { get; set; }

        public string ItemText { get { return MemberName; } }
        public ValidationHandler ValidationHandler { get; set; }
        public ItemValidator Validator { get { return _itemValidator; } }

        public string Error { get { return _itemValidator.Error; } }

        public string this[string columnName]
        {
            get { return _itemValidator[columnName]; }
        }
    }
}
