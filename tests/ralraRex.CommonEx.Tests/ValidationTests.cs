/*
 * Tests ValidationUtils and the validation lists by swapping its static ErrorDialog and
 * WarningDialog for recorders, which Dispose restores. Each test sets the warning answer through
 * _answer. Errors stop a document whatever its warnings; warnings alone leave the choice to the
 * user; passed checks (null messages or null entries) are not kept. A ValidatableList of Row runs
 * one handler per field and per row, and a summary gathers item results as ItemValidationWarning
 * entries. Because the dialogs are static, the class belongs to the Dialogs collection, so xUnit
 * does not run it in parallel with other tests in that collection.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Server.Core.LgotaMovings.Validation;
using Xunit;

namespace ralraRex.CommonEx.Tests
{
	/// <summary>
	/// The dialogs of ValidationUtils answer as the test says and record what they were shown.
	/// </summary>
	[Collection("Dialogs")]
	public class ValidationTests : IDisposable
	{
		/// <summary>
		/// The original dialogs are saved when the instance is built, so Dispose can put them back.
		/// </summary>
		private readonly Action<string> _errorDialog = ValidationUtils.ErrorDialog;
		private readonly Func<string, bool, bool> _warningDialog = ValidationUtils.WarningDialog;
		private readonly List<string> _errors = new List<string>();
		private readonly List<string> _warnings = new List<string>();
		/// <summary>
		/// The fake warning dialog's answer, false unless a test sets it.
		/// </summary>
		private bool _answer;

		public ValidationTests()
		{
			// xUnit makes a new instance for every test, so the recorded lists always start empty.
			ValidationUtils.ErrorDialog = text => _errors.Add(text);
			ValidationUtils.WarningDialog = (text, defaultYes) =>
			{
				_warnings.Add(text);
				return _answer;
			};
		}

		public void Dispose()
		{
			ValidationUtils.ErrorDialog = _errorDialog;
			ValidationUtils.WarningDialog = _warningDialog;
		}

		// The server core's own check of preferential movings: without the constant it refuses.
		private static LgotaMovingsValidationError RefusedError()
		{
			// The store and contractor lookups return null for every id.
			return new LgotaMovingsValidationError(1, 2, 0, null, id => (STORE)null, id => (CONTRACTOR)null);
		}

		private static LgotaMovingsValidationWarning RefusedWarning()
		{
			return new LgotaMovingsValidationWarning(1, 2, 0, null, id => (STORE)null, id => (CONTRACTOR)null);
		}

		[Fact]
		public void DocumentWithAnErrorIsStoppedWhateverItsWarnings()
		{
			var args = new ValidationArgs(new object());
			// A warning goes in through AddError just like an error; its own type decides which
			// kind it is.
			args.AddError(RefusedWarning());
			args.AddError(RefusedError());
			_answer = true;

			// With an error present, the warning is never shown and only the error text is, even
			// though the answer would be yes.
			Assert.False(ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args));
			Assert.Single(_errors);
			Assert.Contains("Льгота", _errors[0]);
			Assert.Empty(_warnings);
		}

		[Fact]
		public void DocumentWithOnlyWarningsGoesOnAsTheUserSays()
		{
			var args = new ValidationArgs(new object());
			args.AddError(RefusedWarning());

			_answer = true;
			// Each call shows the warning once and returns the user's answer, so two calls record
			// two warnings.
			Assert.True(ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args));
			_answer = false;
			Assert.False(ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args));
			Assert.Equal(2, _warnings.Count);
			Assert.Empty(_errors);
		}

		[Fact]
		public void PassedChecksAreNotKept()
		{
			var args = new ValidationArgs(new object());
			// A quantity of 1 leaves the message null, so AddError drops the entry, just as it
			// drops the null.
			args.AddError(new QuantityError(new Row { Quantity = 1 }));
			args.AddError(null);

			Assert.Empty(args.Errors);
			// With nothing left, the document goes on without any dialog.
			Assert.True(ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args));
			Assert.Empty(_warnings);
		}

		private class Row : IValidatableItem
		{
			private readonly ItemValidator _validator;

			public Row()
			{
				// The validator is made once per row and kept, so the grid always queries the same
				// object.
				_validator = new ItemValidator(this);
			}

			public decimal Quantity { get; set; }

			public string Name { get; set; }

			public ValidationHandler ValidationHandler { get; set; }

			public ItemValidator Validator
			{
				get { return _validator; }
			}

			public string ItemText
			{
				get { return Name; }
			}
		}

		private class QuantityError : BaseSummaryValidationError
		{
			public QuantityError(Row row)
			{
				// A zero or negative quantity sets both texts; otherwise they stay null and the
				// check counts as passed.
				if (row.Quantity <= 0)
				{
					_message = "Указано неверное количество товара";
					_summaryMessage = "Для некоторых строк документа указано неверное количество товара";
				}
			}
		}

		private class NameWarning : BaseSummaryValidationWarning
		{
			public NameWarning(Row row)
			{
				if (string.IsNullOrEmpty(row.Name))
				{
					_message = "Не указано наименование";
					_summaryMessage = "Для некоторых строк не указано наименование";
				}
			}
		}

		/// <summary>
		/// A document's rows, checked as the documents check theirs: the quantity at field level,
		/// the name at row level.
		/// </summary>
		private static ValidatableList<Row> Rows(List<object> senders)
		{
			// Every check records its sender, so the test can confirm it is the list itself.
			return new ValidatableList<Row>((sender, e) =>
			{
				senders.Add(sender);
				Row row = (Row)e.Item;
				switch (e.Level)
				{
					case ValidationLevel.Field:
						// Only the Quantity field is checked at field level; other fields get no
						// entry.
						if (e.FieldName == "Quantity")
							e.AddError(new QuantityError(row));
						break;
					case ValidationLevel.Row:
						// At row level the name warning is added, which for a named row is empty
						// and dropped.
						e.AddError(new NameWarning(row));
						break;
				}
			});
		}

		[Fact]
		public void RowChecksRunThroughTheListAndStopTheDocumentOnceForAllBadRows()
		{
			var senders = new List<object>();
			var rows = Rows(senders);
			rows.Add(new Row { Name = "Анальгин", Quantity = 0 });
			rows.Add(new Row { Name = "Аспирин", Quantity = -2 });
			// AddRange must wire its rows to the handler just as Add does.
			rows.AddRange(new[] { new Row { Name = "Бинт", Quantity = 3 } });

			// The grid asks the row's validator: the field's own message, nothing for the row.
			Assert.Equal("Указано неверное количество товара", rows[0].Validator["Quantity"]);
			// A passing field gives an empty string, not null.
			Assert.Equal("", rows[2].Validator["Quantity"]);
			// Error holds the row-level text, which is empty for a named row.
			Assert.Equal("", rows[0].Validator.Error);
			Assert.All(senders, s => Assert.Same(rows, s));

			var summary = new ValidationArgs(rows);
			summary.GetValidationItemSummaryWarnings(rows);
			// Rows 0 and 1 fail on quantity, so there are two entries, one for each bad row.
			Assert.Equal(2, summary.Errors.Length);
			Assert.All(summary.Errors, e => Assert.IsType<ItemValidationWarning>(e));

			_answer = true;
			// The summary's item entries stop the document, and the dialog shows the summary text
			// once for both rows instead of each row's own text.
			Assert.False(ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new ValidationArgs(rows), summary));
			Assert.Equal("Для некоторых строк документа указано неверное количество товара", _errors[0]);
		}

		[Fact]
		public void RowWarningsAloneLetTheUserGoOn()
		{
			var rows = Rows(new List<object>());
			rows.Add(new Row { Name = "", Quantity = 1 });

			IValidationError entry;
			// The call returns true along with the row's entry, and the empty name makes that
			// entry a warning.
			Assert.True(ValidationUtils.IsItemHasValidationError(rows[0], out entry));
			Assert.Equal(ValidationErrorType.Warning, entry.ErrorType);

			var summary = new ValidationArgs(rows);
			summary.GetValidationItemSummaryWarnings(rows);
			_answer = true;
			Assert.True(ValidationUtils.ContinueWithWarningsAndBreakOnErrors(summary));
			// The warning shown begins with the summary text; more text may follow it.
			Assert.StartsWith("Для некоторых строк не указано наименование", _warnings[0]);
			Assert.Empty(_errors);
		}
	}
}
