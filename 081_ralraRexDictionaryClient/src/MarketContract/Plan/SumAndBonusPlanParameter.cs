/*
 * One editable table row of a sum-and-bonus plan, holding a member id and name, a group flag, a
 * plan parameter and three sum/bonus pairs. The parameter is persisted as a short and exposed as
 * PlanParameter through ParameterValue. Row errors for the grid come from an ItemValidator built
 * with this instance, as in SaleSumPlanParameter.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    [Serializable]
    public class SumAndBonusPlanParameter : ITableEditorItem, IValidatableItem, IDataErrorInfo
    {
        private readonly ItemValidator _itemValidator;

        public SumAndBonusPlanParameter()
        {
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

        /// <summary>
        /// Raw numeric form of the parameter and the field that is serialized. ParameterValue reads
        /// and writes through it.
        /// </summary>
        [XmlProperty]
        [XmlElement]
        public short Parameter { get; set; }
        /// <summary>
        /// The cast does not check that the number names a defined PlanParameter. Setting goes
        /// through Convert.ToInt16, which throws OverflowException if the enum's number lies
        /// outside the short range.
        /// </summary>
        [XmlIgnore]
        public PlanParameter ParameterValue { get { return (PlanParameter)Parameter; } set { Parameter = Convert.ToInt16(value); } }

        /// <summary>
        /// Summ1, Summ2 and Summ3 carry the Description attribute, and Bonus1 to Bonus3 do not.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Сумма 1")]
        [XmlProperty]
        [XmlElement]
        [Description]
        public decimal Summ1 { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Бонус 1")]
        [XmlElement]
        [XmlProperty]
        public decimal Bonus1 { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Сумма 2")]
        [XmlProperty]
        [XmlElement]
        [Description]
        public decimal Summ2 { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Бонус 2")]
        [XmlProperty]
        [XmlElement]
        public decimal Bonus2 { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Сумма 3")]
        [XmlProperty]
        [XmlElement]
        [Description]
        public decimal Summ3 { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Бонус 3")]
        [XmlElement]
        [XmlProperty]
        public decimal Bonus3 { get; set; }

        public string this[string columnName]
        {
            get { return _itemValidator[columnName]; }
        }

        public string Error
        {
            get { return _itemValidator.Error; }
        }

        public ValidationHandler ValidationHandler { get; set; }
        public string ItemText { get { return MemberName; } }
        public ItemValidator Validator { get { return _itemValidator; } }
    }
}
