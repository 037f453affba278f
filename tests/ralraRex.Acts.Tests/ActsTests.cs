using System;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation;
using ralraRex.Client.Core.Constants;
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.ActDisassembling.Client.Validation;
using ralraRex.ActDisassembling.Server;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using Xunit;

namespace ralraRex.Acts.Tests
{
	public class ActsTests
	{
		// The disassembling server (007) prices a line in the target packaging from the source one.
		[Fact]
		public void DisassemblingConvertsThePriceBetweenPackagings()
		{
			var bl = new ACT_DISASSEMBLING_BL2("Data Source=.;Initial Catalog=none");
			var pack = new SCALING_RATIO { NUMERATOR = 1, DENOMINATOR = 1 };
			var blister = new SCALING_RATIO { NUMERATOR = 1, DENOMINATOR = 10 };

			Assert.Equal(10m, bl.CalcPrice(100m, pack, blister));
			Assert.Equal(100m, bl.CalcPrice(10m, blister, pack));
		}

		// The disassembling client's (006) check of a marked line without a box: one code per unit.
		[Fact]
		public void DisassembledMarkedLineNeedsACodePerUnit()
		{
			var act = new ACT_DISASSEMBLING();
			var item = new ACT_DISASSEMBLING_ITEM { IS_KIZ = true, QUANTITY_FROM = 2 };
			act.Items.Add(item);
			item.Kiz.Add(new KizItem { QUANTITY = 1 });
			string message = null, summary = null;

			InvalidActDisassemblingItemKizValidation.Validate(act, item, ref message, ref summary);
			Assert.NotNull(message);

			item.IS_KIZ = false;
			message = null;
			InvalidActDisassemblingItemKizValidation.Validate(act, item, ref message, ref summary);
			Assert.Null(message);
		}

		// The write-off act (004): marked goods need a reason that has a code for the tracking system.
		[Fact]
		public void WriteOffOfMarkedGoodsNeedsAReasonWithATrackingCode()
		{
			var type = typeof(DeductionReason).Assembly.GetType(
				"ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation.KizzedGoodsWithNoReasonValidationError", true);
			Func<ACT_DEDUCTION, DeductionReason, string> check =
				(act, reason) => ((IValidationError)Activator.CreateInstance(type, act, reason)).Message;
			var doc = new ACT_DEDUCTION();
			doc.Items.Add(new ACT_DEDUCTION_ITEM { IS_KIZ = true });

			Assert.Contains("неверная причина", check(doc, new DeductionReason()));
			Assert.Contains("не указана причина", check(doc, null));
			Assert.Null(check(doc, new DeductionReason { Code = 6 }));
		}

		// The return-to-circulation act (004) may only return codes its base act of deduction wrote off.
		[Fact]
		public void ReturnToCirculationTakesOnlyCodesOfTheBaseAct()
		{
			var type = typeof(DeductionReason).Assembly.GetType(
				"ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation.KizNotExistsInBaseDocumentValidationError", true);
			var act = new ACT_RETURN_TO_CIRCULATION();
			var item = new ACT_RETURN_TO_CIRCULATION_ITEM { IS_KIZ = true, QUANTITY = 1 };
			item.KizBase.Add(new KizItem { GTIN_SGTIN = "04601234567890ABC" });
			item.Kiz.Add(new KizItem { GTIN_SGTIN = "04601234567890XYZ" });
			act.Items.Add(item);
			Func<string> check = () => ((IValidationError)Activator.CreateInstance(type, act, item)).Message;

			Assert.NotNull(check());
			item.Kiz[0].GTIN_SGTIN = "04601234567890ABC";
			Assert.Null(check());
		}

		// Handing marked goods over for destruction (004) needs the transfer details; the method only when the settings ask.
		[Fact]
		public void DestructionNeedsTransferDetailsAndTheMethodOnlyWhenRequired()
		{
			var act = new ACT_DEDUCTION
			{
				KIZ_DESTRUCTION_OP = "OUT", ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR = Guid.NewGuid(), ID_KIZ_DESTRUCTION_TYPE = 1,
				KIZ_MOVE_DESTRUCTION_DOC_NUM = "12", KIZ_MOVE_DESTRUCTION_DOC_DATE = new DateTime(2024, 5, 1),
				KIZ_MOVE_DESTRUCTION_ACT_NUM = "7", KIZ_MOVE_DESTRUCTION_ACT_DATE = new DateTime(2024, 5, 2),
				KIZ_MOVE_DESTRUCTION_FIAS_AOGUID = Guid.NewGuid().ToString()
			};
			var lax = ActDeductionValidationSettings.FromXml("<XML><DestrMethod>false</DestrMethod><DestrActNum>true</DestrActNum><DestrDate>true</DestrDate></XML>");

			Assert.Null(InvalidDestructionValidationError.Validate(act, lax));
			Assert.NotNull(InvalidDestructionValidationError.Validate(act, ActDeductionValidationSettings.FromXml(null)));
			act.KIZ_MOVE_DESTRUCTION_FIAS_AOGUID = "дом 5";
			Assert.NotNull(InvalidDestructionValidationError.Validate(act, lax));
			act.KIZ_DESTRUCTION_OP = "SALE";
			Assert.Null(InvalidDestructionValidationError.Validate(act, lax));
		}

		// With the act-number and act-date settings off (004), a destruction act without them passes.
		[Fact]
		public void DestructionActNumberAndDateAreNotNeededWhenTheSettingsAreOff()
		{
			var act = new ACT_DEDUCTION
			{
				KIZ_DESTRUCTION_OP = "DEL", ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR = Guid.NewGuid(), ID_KIZ_DESTRUCTION_TYPE = 1,
				KIZ_MOVE_DESTRUCTION_DOC_NUM = "12", KIZ_MOVE_DESTRUCTION_DOC_DATE = new DateTime(2024, 5, 1),
				KIZ_MOVE_DESTRUCTION_FIAS_AOGUID = Guid.NewGuid().ToString()
			};
			var off = ActDeductionValidationSettings.FromXml("<XML><DestrMethod>false</DestrMethod><DestrActNum>false</DestrActNum><DestrDate>false</DestrDate></XML>");

			Assert.Null(InvalidDestructionValidationError.Validate(act, off));
			Assert.NotNull(InvalidDestructionValidationError.Validate(act, ActDeductionValidationSettings.FromXml(null)));
		}

		// A saved write-off line (004) carries its VAT rate in VAT_SAL, not the VAT per unit.
		[Fact]
		public void WriteOffLineSavesItsVatRate()
		{
			var doc = new System.Xml.XmlDocument();
			var root = doc.AppendChild(doc.CreateElement("ITEM"));
			new ACT_DEDUCTION_ITEM { VAT_SAL = 10m, PVAT_SAL = 1.5m, QUANTITY = 2 }.ToXml(root);

			Assert.Equal("10", root["VAT_SAL"].InnerText);
		}

		// The contract check (074) of a buyer's return line (011) takes the retail price as the price.
		[Fact]
		public void ReturnToBuyerLineMarksItsRetailPriceAsTheContractPrice()
		{
			var attr = (ralraRex.Contracts.Client.ContractsDocItemAttribute)Attribute.GetCustomAttribute(
				typeof(MV_ACT_RETURN_TO_BUYER_ITEM).GetProperty("PRICE_PER_UNIT"), typeof(ralraRex.Contracts.Client.ContractsDocItemAttribute));

			Assert.Equal(ralraRex.Contracts.Client.ContractsDocItemField.Price, attr.Field);
		}

		// A saved line of the return from the buyer (012) carries its incoming number once, and no date it has not got.
		[Fact]
		public void ReturnFromBuyerLineWritesIncomingDetailsOnce()
		{
			var doc = new System.Xml.XmlDocument();
			var root = doc.AppendChild(doc.CreateElement("ITEM"));
			new ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject.ACT_RETURN_FROM_BUYER_ITEM
				{ INCOMING_NUMBER = "Н-15", INCOMING_DATE = new DateTime(2024, 4, 3) }.ToXml(root);

			Assert.Equal(1, root.SelectNodes("INCOMING_NUMBER").Count);
			Assert.Equal(1, root.SelectNodes("INCOMING_DATE").Count);
			Assert.Null(root["INCOMING_BILL_DATE"]);
		}

		// A clone of the buyer's return (011) is a document of its own: its own lines, each with every stored field.
		[Fact]
		public void ReturnToBuyerCloneHasItsOwnLinesWithAllTheirFields()
		{
			var act = new MV_ACT_RETURN_TO_BUYER { ID_CONTRACTS_GLOBAL = Guid.NewGuid() };
			act.Items.Add(new MV_ACT_RETURN_TO_BUYER_ITEM { GOODS_CODE = "4601", IS_PERSONAL_ORDER = true, RETAIL_PRICE_DISCOUNTED = 90m, RETAIL_SUM_DISCOUNTED = 180m });

			var copy = (MV_ACT_RETURN_TO_BUYER)act.Clone();
			copy.Items.Add(new MV_ACT_RETURN_TO_BUYER_ITEM());

			Assert.Single(act.Items);
			Assert.Equal(act.ID_CONTRACTS_GLOBAL, copy.ID_CONTRACTS_GLOBAL);
			var line = copy.Items[0];
			Assert.NotSame(act.Items[0], line);
			Assert.Equal("4601", line.GOODS_CODE);
			Assert.True(line.IS_PERSONAL_ORDER);
			Assert.Equal(90m, line.RETAIL_PRICE_DISCOUNTED);
			Assert.Equal(180m, line.RETAIL_SUM_DISCOUNTED);
		}
	}
}
