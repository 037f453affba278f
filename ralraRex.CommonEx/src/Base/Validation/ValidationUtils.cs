using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// Runs the checks a document gathered and lets the user decide: any error stops the
	/// document, warnings alone are shown with the question whether to go on.
	/// </summary>
	public static class ValidationUtils
	{
		/// <summary>
		/// Shows an error to the user (a message box; tests put their own here).
		/// </summary>
		internal static Action<string> ErrorDialog = delegate(string message)
		{
			MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
		};

		/// <summary>
		/// Asks the user a yes/no question about warnings (a message box; tests put their own
		/// here). The flag says whether "yes" is the default answer.
		/// </summary>
		internal static Func<string, bool, bool> WarningDialog = delegate(string message, bool defaultYes)
		{
			return MessageBox.Show(message, "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
				defaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes;
		};

		/// <summary>
		/// true when the check stops the document (an error or a fatal error).
		/// </summary>
		public static bool IsBlocking(IValidationError error)
		{
			return error.ErrorType != ValidationErrorType.Warning;
		}

		public static void ShowError(string message)
		{
			ErrorDialog(message);
		}

		/// <summary>
		/// Shows the warning and asks whether to go on; true when the user says yes.
		/// </summary>
		public static bool ShowWarnYesNo(string message, bool defaultYes)
		{
			return WarningDialog(message, defaultYes);
		}

		/// <summary>
		/// Shows the errors of the runs and returns false; with no errors shows the warnings and
		/// returns whether the user goes on; with neither returns true.
		/// </summary>
		public static bool ContinueWithWarningsAndBreakOnErrors(params ValidationArgs[] args)
		{
			return ContinueWithWarningsAndBreakOnErrors("Продолжить?", args);
		}

		/// <summary>
		/// As above, with the question asked about the warnings.
		/// </summary>
		public static bool ContinueWithWarningsAndBreakOnErrors(string question, params ValidationArgs[] args)
		{
			List<string> errors;
			List<string> warnings;
			Collect(args, out errors, out warnings);
			if (errors.Count > 0)
			{
				ShowError(Join(errors));
				return false;
			}
			if (warnings.Count > 0)
				return ShowWarnYesNo(Join(warnings) + Environment.NewLine + Environment.NewLine + question, false);
			return true;
		}

		/// <summary>
		/// As above, but the messages go to show instead of the user: with errors show gets them
		/// and the result is false; with warnings only show gets them and the result is true.
		/// </summary>
		public static bool ContinueWithWarningsAndBreakOnErrors(Action<string> show, params ValidationArgs[] args)
		{
			List<string> errors;
			List<string> warnings;
			Collect(args, out errors, out warnings);
			if (errors.Count > 0)
			{
				show(Join(errors));
				return false;
			}
			if (warnings.Count > 0)
				show(Join(warnings));
			return true;
		}

		/// <summary>
		/// Runs the checks of every row of the list (each field, then the whole row) and adds to
		/// args one entry for each row that gave errors or warnings.
		/// </summary>
		public static void GetValidationItemSummaryWarnings(this ValidationArgs args, IList items)
		{
			GetValidationItemSummaryWarnings(args, items, null);
		}

		/// <summary>
		/// As above, keeping of each row only the results that match (all when match is null).
		/// </summary>
		public static void GetValidationItemSummaryWarnings(this ValidationArgs args, IList items, Func<IValidationError, bool> match)
		{
			if (items == null)
				return;
			foreach (object item in items)
			{
				IValidatableItem validatable = item as IValidatableItem;
				if (validatable == null)
					continue;
				List<IValidationError> itemErrors = ValidateItem(validatable);
				if (match != null)
					itemErrors = itemErrors.FindAll(delegate(IValidationError x) { return match(x); });
				if (itemErrors.Count > 0)
					args.AddError(new ItemValidationWarning(validatable, itemErrors));
			}
		}

		/// <summary>
		/// Runs the checks of the row (each field, then the whole row); error is the entry of the
		/// row (an ItemValidationWarning), null when the row passed or can't be checked.
		/// </summary>
		public static bool IsItemHasValidationError(object item, out IValidationError error)
		{
			error = null;
			IValidatableItem validatable = item as IValidatableItem;
			if (validatable == null)
				return false;
			List<IValidationError> itemErrors = ValidateItem(validatable);
			if (itemErrors.Count == 0)
				return false;
			error = new ItemValidationWarning(validatable, itemErrors);
			return true;
		}

		/// <summary>
		/// true when a check of the row gives a result of the type errorType (or derived from it).
		/// </summary>
		public static bool ExistsValidationError(Type errorType, object item)
		{
			IValidatableItem validatable = item as IValidatableItem;
			if (validatable == null)
				return false;
			foreach (IValidationError error in ValidateItem(validatable))
			{
				if (errorType.IsInstanceOfType(error))
					return true;
			}
			return false;
		}

		private static List<IValidationError> ValidateItem(IValidatableItem item)
		{
			List<IValidationError> result = new List<IValidationError>();
			ItemValidator validator = new ItemValidator(item);
			foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length == 0)
					AddDistinct(result, validator.Validate(property.Name));
			}
			AddDistinct(result, validator.Validate(null));
			return result;
		}

		private static void AddDistinct(List<IValidationError> result, ValidationArgs args)
		{
			foreach (IValidationError error in args.ErorrsList)
			{
				bool seen = result.Exists(delegate(IValidationError x)
				{
					return x.GetType() == error.GetType() && x.Message == error.Message;
				});
				if (!seen)
					result.Add(error);
			}
		}

		/// <summary>
		/// The messages of the runs, errors apart from warnings, each text once. A row's entry
		/// shows its checks by their summary messages, so the document says once what several of
		/// its rows failed.
		/// </summary>
		private static void Collect(IEnumerable<ValidationArgs> args, out List<string> errors, out List<string> warnings)
		{
			errors = new List<string>();
			warnings = new List<string>();
			foreach (ValidationArgs arg in args)
			{
				if (arg == null)
					continue;
				foreach (IValidationError error in arg.ErorrsList)
				{
					ItemValidationWarning itemEntry = error as ItemValidationWarning;
					if (itemEntry == null)
					{
						AddText(IsBlocking(error) ? errors : warnings, error.Message);
						continue;
					}
					foreach (IValidationError itemError in itemEntry.ItemErrorsList)
						AddText(IsBlocking(itemError) ? errors : warnings, GetSummaryMessage(itemError));
				}
			}
		}

		private static string GetSummaryMessage(IValidationError error)
		{
			string summary = null;
			SummaryValidationError summaryError = error as SummaryValidationError;
			if (summaryError != null)
				summary = summaryError.SummaryMessage;
			BaseSummaryValidationWarning summaryWarning = error as BaseSummaryValidationWarning;
			if (summaryWarning != null)
				summary = summaryWarning.SummaryMessage;
			return string.IsNullOrEmpty(summary) ? error.Message : summary;
		}

		private static void AddText(List<string> texts, string text)
		{
			if (!string.IsNullOrEmpty(text) && !texts.Contains(text))
				texts.Add(text);
		}

		private static string Join(List<string> texts)
		{
			return string.Join(Environment.NewLine, texts.ToArray());
		}
	}
}
