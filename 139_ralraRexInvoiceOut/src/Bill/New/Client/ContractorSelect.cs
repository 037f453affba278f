/*
 * A dictionary select control for contractors that loads the full contractor record when the
 * chosen value changes and limits the pick list by contractor group. ContractorSelect keeps the
 * loaded CONTRACTOR and a ContractorGroup flag set. Before the selection plugin opens, it turns
 * those flags into an SQL fragment through ContractorGroupDescription and passes it as the grid's
 * @ADV_FILTER parameter. ContractorGroupDescription expands All into the four concrete groups,
 * joins mnemocode conditions with OR inside an EXISTS subquery, and adds a NOT EXISTS clause for
 * contractors with no group.
 */
using System;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    /// <summary>
    /// Contractor select.
    /// </summary>
    public class ContractorSelect : MetaPluginDictionarySelectControl
    {
        // ДОС.
        private CONTRACTOR contractor;
        
        // BL.
        private CONTRACTOR_BL bl;

        // Группы контрактора с/ф/л.
        private ContractorGroup contractorGroup;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ContractorSelect()
        {
            // At design time bl stays null. The business logic is taken from the shared BLProvider
            // only at run time.
            if (Utils.IsDesignMode(this))
            {
                return;
            }
            bl = (CONTRACTOR_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
        }

        /// <summary>
        /// PluginMnemocode.
        /// </summary>
        public override string PluginMnemocode
        {
            // The plugin mnemocode is fixed, and the setter discards any assigned value.
            get { return "CONTRACTOR"; }
            set { }
        }

        /// <summary>
        /// Contractor.
        /// </summary>
        public CONTRACTOR Contractor
        {
            // Set only by OnCancelValueChanging. It is null when nothing is chosen or the chosen
            // Id is 0.
            get { return contractor; }
        }

        /// <summary>
        /// ContractorGroup
        /// </summary>
        public ContractorGroup ContractorGroup
        {
            // Read by OnBeforePluginShow each time the plugin opens, so a new value takes effect
            // on the next open.
            get { return contractorGroup; }
            set { contractorGroup = value; }
        }

        /// <summary>
        /// OnCancelValueChanging.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns></returns>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            // The previous contractor is kept so it can be put back if the base method cancels the
            // change.
            CONTRACTOR cContractor = contractor;
            // The new contractor is loaded before the base method runs, so Contractor already
            // returns the new record while that call is in progress.
            contractor = value == null || value.Id == 0 ? null : (CONTRACTOR)bl.Load(value.Id);

            bool isCancel = base.OnCancelValueChanging(value);

            if (isCancel)
            {
                // The change was cancelled, so the earlier contractor is restored.
                contractor = cContractor;
            }

            return isCancel;
        }

        /// <summary>
        /// OnBeforePluginShow
        /// </summary>
        /// <returns></returns>
        protected override bool OnBeforePluginShow()
        {
            // The filter is rebuilt from the current flags on every open. If no group flag yields
            // a condition, @ADV_FILTER is set to an empty string.
            ContractorGroupDescription cgd = new ContractorGroupDescription(contractorGroup);
            PluginForm.Grid(0).SetParameterValue("@ADV_FILTER", cgd.Filter);

            return base.OnBeforePluginShow();
        }
    }

    /// <summary>
    /// Класс определяющий группы контракторов как строку для включения в фильтры.
    /// </summary>
    public class ContractorGroupDescription
    {
        /// <summary>
        /// Группа контракторов.
        /// </summary>
        private ContractorGroup group;

        /// <summary>
        /// Group.
        /// </summary>
        public ContractorGroup Group
        {
            get { return group; }
        }

        /// <summary>
        /// Строка группы контракторов.
        /// </summary>
        private string description;

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Фильтр.
        /// </summary>
        private string filter =
@"
 (EXISTS (SELECT NULL 
          FROM CONTRACTOR_2_CONTRACTOR_GROUP C2CG
          WHERE C2CG.DATE_DELETED IS NULL
          AND C.ID_CONTRACTOR = C2CG.ID_CONTRACTOR
          AND EXISTS (SELECT NULL 
                      FROM DBO.FN_CONTRACTOR_GROUP_CHILD_GROUPS(NULL) T 
                      INNER JOIN CONTRACTOR_GROUP CG ON CG.ID_CONTRACTOR_GROUP = T.ID_CONTRACTOR_GROUP_PARENT
                      WHERE CG.DATE_DELETED IS NULL
                      {0}
                      AND CG.ID_PARENT_GROUP IS NULL
                      AND C2CG.ID_CONTRACTOR_GROUP = CG.ID_CONTRACTOR_GROUP)))
";

        /// <summary>
        /// Matches contractors that have no non-deleted group link. It has no placeholder and is
        /// appended as is when NoGroup is set.
        /// </summary>
        private string unknownFilter =
@" 
 (NOT EXISTS (SELECT NULL 
              FROM CONTRACTOR_2_CONTRACTOR_GROUP C2CG
              WHERE C2CG.DATE_DELETED IS NULL
              AND C.ID_CONTRACTOR = C2CG.ID_CONTRACTOR))
";

        /// <summary>
        /// Filter.
        /// </summary>
        public string Filter
        {
            get
            {
                StringBuilder sb = new StringBuilder(string.Empty);

                // Every value of the enum is tested against the stored flags.
                Array cgValues = Enum.GetValues(typeof(ContractorGroup));
                bool noGroup = false;
                foreach (ContractorGroup cg in cgValues)
                {
                    // True when all bits of cg are contained in group.
                    if ((cg & group) == cg)
                    {
                        switch (cg)
                        {
                            case ContractorGroup.Drugstore:
                            case ContractorGroup.Supplier:
                            case ContractorGroup.LPU:
                            case ContractorGroup.Other:
                                // " OR " is placed before every condition after the first.
                                sb.AppendFormat("{0}{1}", 
                                    string.IsNullOrEmpty(sb.ToString()) ? string.Empty : " OR ",
                                    GetGroupFilter(cg));
                                break;
                            // NoGroup has no mnemocode condition and is handled after the loop.
                            // Values not listed in this switch are skipped.
                            case ContractorGroup.NoGroup:
                                noGroup = true;
                            break;
                        }
                    }
                }

                string result = string.Empty;
                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    // The joined conditions fill {0} in filter, so they restrict the top-level
                    // group in the EXISTS subquery. Example: Drugstore alone gives "AND
                    // (CG.MNEMOCODE = 'CLIENT')".
                    result = string.Format(filter, string.Format("AND ({0})", sb.ToString()));
                }

                if (noGroup)
                {
                    // For Drugstore plus NoGroup the result is "<EXISTS clause> OR <NOT EXISTS
                    // clause>". For NoGroup alone it is only the NOT EXISTS clause.
                    result = string.Format("{0}{1}", string.IsNullOrEmpty(result) ? string.Empty : string.Format("{0} OR ", result), unknownFilter);
                }

                // The outer parentheses keep the OR terms together when the fragment is combined
                // with other conditions. With no matching flags the result is empty.
                return string.IsNullOrEmpty(result) ? string.Empty : string.Format("({0})", result);
            }
        }

        /// <summary>
        /// Получение фильтра для группы.
        /// </summary>
        /// <param name="cg">Группа контрактора.</param>
        /// <returns></returns>
        private string GetGroupFilter(ContractorGroup cg)
        {
            // Other matches any top-level group whose mnemocode is none of the three named ones.
            // Filter passes only the four concrete groups here, so the throwing branches are not
            // reached from it.
            switch (cg)
            {
                case ContractorGroup.Drugstore:
                    return "CG.MNEMOCODE = 'CLIENT'";
                case ContractorGroup.Supplier:
                    return "CG.MNEMOCODE = 'DISTRIBUTOR'";
                case ContractorGroup.LPU:
                    return "CG.MNEMOCODE = 'LPU'";
                case ContractorGroup.Other:
                    return "CG.MNEMOCODE NOT IN ('CLIENT', 'DISTRIBUTOR', 'LPU')";
                case ContractorGroup.NoGroup:
                    throw new ArgumentException("Для группы NoGroup нет фильтра");
                default:
                    throw new ArgumentException("Не задана группа для получения фильтра");
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="group">Группа.</param>
        public ContractorGroupDescription(ContractorGroup group)
        {
            this.group = group;
            // When every bit of All is present, those bits are replaced by Drugstore, Supplier,
            // LPU and Other, so Filter can test each concrete group separately.
            if ((group & ContractorGroup.All) == ContractorGroup.All)
            {
                this.group = this.group & ~ContractorGroup.All;
                this.group = this.group | ContractorGroup.Drugstore | ContractorGroup.Supplier | ContractorGroup.LPU | ContractorGroup.Other;
            }
        }

        /// <summary>
        /// Сравнение.
        /// </summary>
        /// <param name="obj">Обьект.</param>
        /// <returns>Равны/не равны.</returns>
        public override bool Equals(object obj)
        {
            // Equality compares only the normalized group. Any other object falls back to the base
            // comparison.
            ContractorGroupDescription cg = obj as ContractorGroupDescription;
            if (cg != null)
            {
                return cg.Group == group;
            }
            
            return base.Equals(obj);
        }
    }
}
