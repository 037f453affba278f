/*
 * Checks the filter values the contracts plug-in builds: the document type code passed to the
 * contract picker, and the SQL condition a ContractorGroupDescription produces for a combination
 * of group flags. The assertions look only for fragments of the filter text, so they still hold
 * when the condition contains more.
 */
using System;
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.PurchaseContractRebind;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Contracts.Tests
{
    public class ContractsPluginTests
    {
        /// <summary>
        /// The contract picker filters by the code of the document type; the names other parts
        /// give a type map onto the same code.
        /// </summary>
        [Theory]
        [InlineData(ContractsDocumentType.ReturnToContractor, "RETURN_TO_CONTRACTOR")]
        [InlineData(ContractsDocumentType.INVOICE_OUT, "INVOICE_OUT")]
        [InlineData(ContractsDocumentType.Reception, "INVOICE")]
        [InlineData(ContractsDocumentType.MOVEMENT, "MOVEMENT")]
        [InlineData(ContractsDocumentType.Incoming, "IMPORT_REMAINS")]
        [InlineData(ContractsDocumentType.Production, null)]
        [InlineData(ContractsDocumentType.None, null)]
        public void DocumentTypeGivesTheFilterCode(ContractsDocumentType type, string code)
        {
            // Production and None have no code, so they give null rather than an empty string.
            Assert.Equal(code, new ContractsDocumentTypeDescription(type).DocumentTypeCode);
        }

        [Fact]
        public void ContractorGroupFilterJoinsTheChosenGroups()
        {
            string noGroup = new ContractorGroupDescription(ContractorGroup.NoGroup).Filter;
            Assert.Contains("NOT EXISTS", noGroup);
            Assert.DoesNotContain("MNEMOCODE", noGroup);

            // Flags combine. Drugstore adds the CLIENT mnemocode test and NoGroup adds the NOT
            // EXISTS branch. Supplier is not chosen here, so no DISTRIBUTOR term may appear.
            string drugstore = new ContractorGroupDescription(ContractorGroup.Drugstore | ContractorGroup.NoGroup).Filter;
            Assert.Contains("CG.MNEMOCODE = 'CLIENT'", drugstore);
            Assert.Contains("NOT EXISTS", drugstore);
            Assert.DoesNotContain("DISTRIBUTOR", drugstore);

            // All stands for the four named groups, without the contractors of no group.
            var all = new ContractorGroupDescription(ContractorGroup.All);
            Assert.Equal(new ContractorGroupDescription(ContractorGroup.Drugstore | ContractorGroup.Supplier | ContractorGroup.LPU | ContractorGroup.Other), all);
            Assert.Contains("'DISTRIBUTOR'", all.Filter);
            // Other is matched as a group mnemocode outside the three named groups.
            Assert.Contains("NOT IN ('CLIENT', 'DISTRIBUTOR', 'LPU')", all.Filter);
            Assert.DoesNotContain("NOT EXISTS", all.Filter);
            // Zero flags give no condition at all, rather than one that matches nothing.
            Assert.Equal(string.Empty, new ContractorGroupDescription(0).Filter);
        }
    }
}
