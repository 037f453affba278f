using System.Xml;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class CalrorexRecipeTests
    {
        private static XmlNode ToXml(RECIPE recipe)
        {
            var document = new XmlDocument();
            XmlNode root = document.AppendChild(document.CreateElement("XML"));
            recipe.ToXml(root);
            return root;
        }

        [Fact]
        public void RecipeForTheFund_CarriesThePatientsPolicyOnlyWithAPatient()
        {
            var recipe = new RECIPE { ID_PATIENT = 1 };
            Assert.Null(ToXml(recipe).SelectSingleNode("N_POL"));

            recipe.Peoples = new PEOPLES { ID_PATIENT = 77, S_POL = "АБ", N_POL = "123456", PPL_FAM = "Иванов" };
            XmlNode root = ToXml(recipe);
            Assert.Equal("123456", root.SelectSingleNode("N_POL").InnerText);
            Assert.Equal("АБ", root.SelectSingleNode("S_POL").InnerText);
            Assert.Equal("77", root.SelectSingleNode("ID_PATIENT").InnerText);
            Assert.NotNull(root.SelectSingleNode("ITEMS"));
        }

        // The fund's answer is applied to a copy of the sent recipe, which is saved and exported.
        [Fact]
        public void RecipeCopyForTheFundsAnswer_KeepsTheDoctor()
        {
            var recipe = new RECIPE { ID_DOCTOR = 42 };
            Assert.Equal("42", ToXml((RECIPE)recipe.Clone()).SelectSingleNode("ID_DOCTOR").InnerText);
        }
    }
}
