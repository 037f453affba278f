/*
 * Tests label-print scenario rules. A condition holds expressions combined by a join and may nest
 * child conditions. Each expression compares an item property, or the result of the previous
 * action, with constants or with another property, and can be negated. A step evaluates its
 * condition against an item and that previous result. The last test flattens a saved tree into
 * separate row lists, linked only by ids, and rebuilds it with LABEL_PRINT_COND_BL.Build.
 */
using System;
using System.Collections.Generic;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Server;
using Xunit;

namespace ralraRex.LabelPrinting.Tests
{
	public class ScenarioRuleTests
	{
		/// <summary>
		/// With isRef true the single value carries a ReferenceParam code in VALUE_INT, so the
		/// property is compared with another property of the item. With false the values are
		/// constants: money amounts or an enum code.
		/// </summary>
		private static LABEL_PRINT_COND_EXPR Expr(ExpressionProperty property, ExpressionOperation op, bool isRef, params LABEL_PRINT_COND_EXPR_PARAM[] values)
		{
			var expr = new LABEL_PRINT_COND_EXPR { _Property = property, _Operation = op, IS_REF = isRef };
			expr.Values.AddRange(values);
			return expr;
		}

		// "The price went down, and the previous action printed nothing": the rule of a step that
		// prints a sale label only where the regular label was not printed.
		private static LABEL_PRINT_COND PriceDownAndNotPrinted()
		{
			var cond = new LABEL_PRINT_COND();
			cond.Expressions.Add(Expr(ExpressionProperty.OldPrice, ExpressionOperation.Gt, true,
				new LABEL_PRINT_COND_EXPR_PARAM { VALUE_INT = (int)ReferenceParam.NewPrice }));
			cond.Expressions.Add(Expr(ExpressionProperty.LastOperationResult, ExpressionOperation.Eq, false,
				new LABEL_PRINT_COND_EXPR_PARAM { VALUE_INT = (int)LastOperationResult.ItemNotPrinted }));
			return cond;
		}

		[Fact]
		public void StepPrintsOnlyWhereItsConditionHolds()
		{
			var step = new LABEL_PRINT_SCEN_ACT(new LABEL_PRINT_ACT()) { Condition = PriceDownAndNotPrinted() };
			// The cheaper item passes the first expression (OLD_PRICE 120 > PRICE 100). The dearer
			// one fails it (80 > 100 is false).
			var cheaper = new LABEL_PRINT_ITEM { OLD_PRICE = 120m, PRICE = 100m };
			var dearer = new LABEL_PRINT_ITEM { OLD_PRICE = 80m, PRICE = 100m };

			// The default join needs both expressions: only the cheaper item with ItemNotPrinted
			// passes, and changing either input fails the step.
			Assert.True(step.Evaluate(cheaper, LastOperationResult.ItemNotPrinted));
			Assert.False(step.Evaluate(cheaper, LastOperationResult.ItemPrinted));
			Assert.False(step.Evaluate(dearer, LastOperationResult.ItemNotPrinted));
			// A step built without a condition evaluates to true for any item.
			Assert.True(new LABEL_PRINT_SCEN_ACT(new LABEL_PRINT_ACT()).Evaluate(dearer, LastOperationResult.ItemPrinted));
			// Each expression is rendered in brackets on its own line; later lines start with the
			// join word, and lines are separated by CRLF.
			Assert.Equal("  (Цена до переоценки >  Цена партии)\r\n  и (Результат предыдущего действия =  Не выполнено)",
				step.CONDITION_TEXT);
		}

		[Fact]
		public void OrJoinNegationAndBadParametersDecideTheRule()
		{
			var cond = PriceDownAndNotPrinted();
			// Under Or the dearer item fails the price test but passes on ItemNotPrinted, so the
			// condition holds. With ItemPrinted both expressions fail.
			cond._Join = ConditionJoin.Or;
			var dearer = new LABEL_PRINT_ITEM { OLD_PRICE = 80m, PRICE = 100m };
			Assert.True(cond.Evaluate(dearer, LastOperationResult.ItemNotPrinted));
			Assert.False(cond.Evaluate(dearer, LastOperationResult.ItemPrinted));

			// Negating the price expression turns 80 > 100 from false to true, so Or now holds
			// even with ItemPrinted.
			cond.Expressions[0].NEGATE = true;
			Assert.True(cond.Evaluate(dearer, LastOperationResult.ItemPrinted));

			// Two constants for a one-value comparison make the expression fail, not throw.
			var twoValues = Expr(ExpressionProperty.OldPrice, ExpressionOperation.Lt, false,
				new LABEL_PRINT_COND_EXPR_PARAM { VALUE_MONEY = 100m }, new LABEL_PRINT_COND_EXPR_PARAM { VALUE_MONEY = 200m });
			Assert.False(twoValues.Evaluate(dearer, LastOperationResult.ItemPrinted));
			// An empty group list matches no goods and reaches no database.
			Assert.False(Expr(ExpressionProperty.GoodsGroup, ExpressionOperation.In, false).Evaluate(dearer, LastOperationResult.ItemPrinted));
		}

		[Fact]
		public void StoredConditionRowsComeBackAsTheTreeTheyWereSavedFrom()
		{
			var root = PriceDownAndNotPrinted();
			var nested = new LABEL_PRINT_COND { _Join = ConditionJoin.Or };
			nested.Expressions.Add(Expr(ExpressionProperty.OldPrice, ExpressionOperation.LtOrEq, false,
				new LABEL_PRINT_COND_EXPR_PARAM { VALUE_MONEY = 50m }));
			root.Conditions.Add(nested);
			var doc = new System.Xml.XmlDocument();
			// ToXml runs before the rows are copied; the copies below take the ids and parent
			// links the tree holds after that call.
			root.ToXml(doc.AppendChild(doc.CreateElement("XML")));

			// The rows as the tables hold them: the saved ids and links, without the nesting.
			var conds = new List<LABEL_PRINT_COND>();
			var exprs = new List<LABEL_PRINT_COND_EXPR>();
			var pars = new List<LABEL_PRINT_COND_EXPR_PARAM>();
			// The nested condition is listed before its parent, so Build must not rely on parents
			// arriving first.
			foreach (var c in new[] { nested, root })
			{
				conds.Add(new LABEL_PRINT_COND { ID_LABEL_PRINT_COND = c.ID_LABEL_PRINT_COND, ID_PARENT = c.ID_PARENT, JOIN = c.JOIN });
				foreach (var e in c.Expressions)
				{
					// Each expression is cloned and its values are moved to a separate list, as
					// parameter rows that refer to their expression only by id.
					var copy = (LABEL_PRINT_COND_EXPR)e.Clone();
					pars.AddRange(copy.Values);
					copy.Values.Clear();
					exprs.Add(copy);
				}
			}

			LABEL_PRINT_COND loaded = LABEL_PRINT_COND_BL.Build(root.ID_LABEL_PRINT_COND, conds, exprs, pars);

			// Matching TEXT shows the rebuilt tree has the same expressions, joins and nesting,
			// and evaluating both on one item must give the same answer.
			Assert.Equal(root.TEXT, loaded.TEXT);
			var item = new LABEL_PRINT_ITEM { OLD_PRICE = 40m, PRICE = 100m };
			Assert.Equal(root.Evaluate(item, LastOperationResult.ItemPrinted), loaded.Evaluate(item, LastOperationResult.ItemPrinted));
			Assert.Null(new LABEL_PRINT_COND_BL().Load(Guid.Empty));
		}
	}
}
