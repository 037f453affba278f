/*
 * A contractor lookup control plus the SQL filter that limits it to contractor groups.
 * ContractorSelect keeps the loaded CONTRACTOR in step with the selected value. Just before the
 * lookup opens, it passes the filter from a ContractorGroupDescription for its ContractorGroup as
 * the @ADV_FILTER grid parameter. ContractorGroupDescription treats ContractorGroup as flags: each
 * set group adds a mnemocode condition, joined with OR, and NoGroup adds a test for contractors
 * with no group link. The text refers to the contractor as C, so it only works inside a query that
 * uses that alias.
 */
using System;
using System.Linq;
using System.Text;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.PurchaseContractRebind
{
    public class ContractorSelect : MetaPluginDictionarySelectControl
    {
        private CONTRACTOR contractor;
        private CONTRACTOR_BL bl;

        private ContractorGroup contractorGroup;

        public ContractorSelect()
        {
            // In the designer the business logic object is not created, so bl stays null there.
            if (Utils.IsDesignMode(this))
                return;

            bl = new CONTRACTOR_BL();
        }

        public override string PluginMnemocode
        {
            get { return "CONTRACTOR"; }
            // The mnemocode is fixed, and any assignment is ignored.
            set { }
        }

        public CONTRACTOR Contractor { get { return contractor; } }
        public ContractorGroup ContractorGroup
        {
            get { return contractorGroup; }
            set { contractorGroup = value; }
        }

        /// <summary>
        /// The new contractor is loaded before the base class is asked. If the base cancels the
        /// change, the previous contractor is restored, so Contractor always matches the value
        /// actually kept. A null value or Id 0 clears it without a load.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var oldContractor = contractor;
            contractor = (value == null) || (value.Id == 0) ? null : (CONTRACTOR)bl.Load(value.Id);

            bool cancel = base.OnCancelValueChanging(value);

            if (cancel)
                contractor = oldContractor;

            return cancel;
        }

        protected override bool OnBeforePluginShow()
        {
            var groupDescr = new ContractorGroupDescription(contractorGroup);

            // The filter is rebuilt each time the lookup opens, so a change to ContractorGroup in
            // between takes effect.
            PluginForm.Grid().SetParameterValue("@ADV_FILTER", groupDescr.Filter);
            return base.OnBeforePluginShow();
        }
    }

    public class ContractorGroupDescription
    {
        private readonly ContractorGroup group;
        private readonly string description;

        private string filter;
        private string unknownFilter;

        public ContractorGroup Group { get { return group; } }
        public string Description { get { return description; } }

        public string Filter
        {
            get
            {
                var sb = new StringBuilder(String.Empty);

                // A value passes the bit test when all its bits are in the group. Only Drugstore,
                // Supplier, LPU, Other and NoGroup are acted on, and any other value that passes
                // adds nothing.
                var checkGroups = Enum.GetValues(typeof(ContractorGroup));
                bool unknowFilterNeeded = false;
                foreach (ContractorGroup checkGroup in checkGroups)
                {
                    // перебираем все группы и формируем фильтр
                    if ((checkGroup & this.group) == checkGroup)
                    {
                        switch (checkGroup)
                        {
                            case ContractorGroup.Drugstore: case ContractorGroup.Supplier:
                            case ContractorGroup.LPU: case ContractorGroup.Other:

                                // The first condition is written bare and later ones get an OR
                                // prefix. For example, Drugstore|LPU gives CG.MNEMOCODE = 'CLIENT'
                                // OR CG.MNEMOCODE = 'LPU'.
                                sb.AppendFormat("{0}{1}",
                                    String.IsNullOrEmpty(sb.ToString()) ? String.Empty : " OR ",
                                    GetGroupFilter(checkGroup));
                                break;

                            case ContractorGroup.NoGroup:

                                unknowFilterNeeded = true;
                                break;
                        }
                    }
                }

                // формируем фильтр
                {
                    string result = String.Empty;

                    // The OR list goes into the EXISTS template as an extra AND (...) clause on
                    // the group row.
                    if (!String.IsNullOrEmpty(sb.ToString()))
                        result = String.Format(filter, String.Format("AND ({0})", sb.ToString()));

                    // NoGroup is ORed with the group filter rather than intersected with it. With
                    // Drugstore|NoGroup, the result matches contractors in the CLIENT group as
                    // well as contractors with no group link.
                    if (unknowFilterNeeded)
                        result = String.Format("{0}{1}",
                                               String.IsNullOrEmpty(result) ? String.Empty : String.Format("{0} OR ", result),
                                               unknownFilter);

                    // The whole expression is wrapped in parentheses so its ORs stay together when
                    // it is combined with other conditions. An empty string means no restriction,
                    // for example when none of the handled flags is set.
                    if (!String.IsNullOrEmpty(result))
                        return String.Format("({0})", result);
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// NoGroup has no condition of its own because Filter handles it through unknownFilter.
        /// Asking for it, or for any unhandled value, throws ArgumentException.
        /// </summary>
        private String GetGroupFilter(ContractorGroup cg)
        {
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
            }
            throw new ArgumentException("Не задана группа для получения фильтра");
        }

        public ContractorGroupDescription(ContractorGroup group)
        {
            // The {0} slot receives the AND clause built in Filter. The subquery matches a
            // contractor linked, through a non-deleted link, to a non-deleted top-level group
            // (ID_PARENT_GROUP IS NULL) that passes that clause.
            filter =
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
            // Matches contractors that have no non-deleted group link at all.
            unknownFilter = @" 
 (NOT EXISTS (SELECT NULL 
              FROM CONTRACTOR_2_CONTRACTOR_GROUP C2CG
              WHERE C2CG.DATE_DELETED IS NULL
              AND C.ID_CONTRACTOR = C2CG.ID_CONTRACTOR))
";
            // рассчитываем!
            this.group = group;
            // ALL функционально равняется всем группам
            if ((group & ContractorGroup.All) == ContractorGroup.All)
            {
                // All is replaced by the four concrete groups, while any other flags such as
                // NoGroup are kept. A description built from All therefore has the same Group as
                // one built from Drugstore|Supplier|LPU|Other, and Equals treats the two as equal.
                this.group &= ~ContractorGroup.All; // убираем ALL из масски
                this.group |= ContractorGroup.Drugstore | ContractorGroup.Supplier | ContractorGroup.LPU | ContractorGroup.Other; // ставим все остальные группы
            }
        }

        public override bool Equals(object obj)
        {
            var client = obj as ContractorGroupDescription;
            if (client != null)
                return client.Group == group;
            return base.Equals(obj);
        }
    }
}
