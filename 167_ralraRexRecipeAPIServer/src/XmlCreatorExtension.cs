/*
 * Builds XML for a recipe and its items under a given parent. Each method appends one element,
 * fills its child elements from the interface's properties and returns the new element. Recipe
 * identifiers depend on the recipe source, and item ids fall back to a new GUID.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.RecipeAPI.Server
{
	public static class XmlCreatorExtension
	{
		public static XmlNode CreateXml(this IERecipe recipe, XmlNode rootNode)
		{
			if (recipe == null)
				throw new ArgumentNullException("recipe");
			if (rootNode == null)
				throw new ArgumentNullException("rootNode");

			XmlNode recipeNode = rootNode.AddNode("RETAIL_RECIPE");
			
            string globalId = recipe.RecipeGuid;
            string idExt = globalId;
            ERecipeSource recipeSource = recipe.RecipeSource;
            string qrCode = recipe.QRCode;
            // For external API recipes the external id is the QR code minus its first three
            // characters, e.g. "abc123" gives "123". A code of three characters or fewer is kept
            // whole. A null or whitespace-only result leaves the global id in place.
            if (recipeSource == ERecipeSource.ExternalAPI)
            {
                if (qrCode != null && qrCode.Length > 3)
                    qrCode = qrCode.Substring(3);
                if (!string.IsNullOrWhiteSpace(qrCode))
                {
                    idExt = qrCode;
                }
            }
            string extData = recipe.ExtData;
            // Recipes from this source send no extension data, so EXT_DATA gets a null value.
            if (recipeSource == ERecipeSource.RalraRex)
            {
                extData = null;
            }

		    recipeNode.AddNode("ID_EXT", idExt);
			recipeNode.AddNode("ID_RETAIL_RECIPE_GLOBAL", globalId);

            // Guid.Parse throws on a non-null string that is not a GUID. An empty GUID counts as
            // no prescribing, so all three prescribing fields are left out.
            if (recipe.PrescribingGuid != null && Guid.Parse(recipe.PrescribingGuid) != Guid.Empty)
            {
                recipeNode.AddNode("ID_PRESCRIBING_GLOBAL", recipe.PrescribingGuid);
                recipeNode.AddNode("ID_PRESCRIBING", recipe.PrescribingId);
                recipeNode.AddNode("PRESCRIBING_TYPE", recipe.PrescribingType);
            }

			recipeNode.AddNode("SERIA", recipe.Seria);
			recipeNode.AddNode("NUMBER", recipe.Number);
			recipeNode.AddNode("ISSUE_DATE", recipe.IssueDate);
			recipeNode.AddNode("EXPIRATION_DATE", recipe.ExpirationDate);
			recipeNode.AddNode("LPU_NAME", recipe.LpuName);
			recipeNode.AddNode("MKB_CODE", recipe.MkbName);
			recipeNode.AddNode("FIO_NAME", recipe.FioDoctorName);
			recipeNode.AddNode("DOCTOR_CODE", recipe.DoctorCode);
            recipeNode.AddNode("IS_COURSE", recipe.IsCourse ? "1" : "0");
		    recipeNode.AddNode("EXT_DATA", extData);
            // Written as the enum member name, and omitted for the default source.
            if (recipeSource != ERecipeSource.Default)
            {
                recipeNode.AddNode("RECIPE_SOURCE", recipeSource.ToString());
            }
            return recipeNode;
		}

		public static XmlNode CreateXml(this IERecipeItem issue, XmlNode rootNode)
		{
			if (issue == null)
				throw new ArgumentNullException("issue");
			if (rootNode == null)
				throw new ArgumentNullException("rootNode");

			Guid g;
			// A null or unparsable item GUID is replaced by a fresh one, so repeated calls for
			// such an item give different ids.
			bool b = Guid.TryParse(issue.ItemGuid, out g);
			if (!b)
				g = Guid.NewGuid();
			XmlNode itemNode = rootNode.AddNode("RETAIL_RECIPE_ITEM");
			itemNode.AddNode("ID_RETAIL_RECIPE_ITEM_GLOBAL", g);
			itemNode.AddNode("MNN_NAME", issue.MnnName);
			itemNode.AddNode("TRN_NAME", issue.TrnName);
			itemNode.AddNode("CURE_FORM_NAME", issue.CureFormName);
			itemNode.AddNode("PRODUCT_NAME", issue.ProductName);
			itemNode.AddNode("DOSAGE", issue.Dosage);
			// A missing quantity becomes 0, and the cast to long drops any fractional part, e.g.
			// 2.7 gives 2.
			itemNode.AddNode("QUANTITY", (long)(issue.QuantityAtom ?? 0));
			decimal? benefitPrice = issue.BenefitPrice;
			// Unlike the other fields, which are always added, BENEFIT_PRICE appears only when a
			// price is set.
			if (benefitPrice != null)
				itemNode.AddNode("BENEFIT_PRICE", benefitPrice.Value);
			return itemNode;
		}
	}
}
