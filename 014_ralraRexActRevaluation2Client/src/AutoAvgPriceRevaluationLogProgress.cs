using System;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// The AutoAvgPriceRevaluationLogProgress.
	/// </summary>
	public class AutoAvgPriceRevaluationLogProgress : ILogProgress
	{
		/// <summary>
		/// The Do.
		/// </summary>
		/// <param name="e">The e<see cref="CancelEventArgs"/>.</param>
		public void Do(CancelEventArgs e)
		{
			// This message is raised before construction because the AutoAvgPriceRevaluation
			// constructor is where the remains are loaded.
			OnProgress(new LogProgressEventArgs("Загружаем остатки"));
			// The CancelEventArgs is never checked, so the run cannot be cancelled partway.
			var price = new AutoAvgPriceRevaluation();
			price.Progress += OnOptPriceProgress;
			price.Calculate();
			price.CreateDocuments();
			OnProgress(new LogProgressEventArgs("\r\nЗавершено!"));
			// If Calculate or CreateDocuments throws, this line is skipped and the handler stays
			// attached.
			price.Progress -= OnOptPriceProgress;
		}

		/// <summary>
		/// The OnOptPriceProgress.
		/// </summary>
		/// <param name="sender">The <see cref="object"/>.</param>
		/// <param name="e">The <see cref="OptPriceCalcProgressEventArgs"/>.</param>
		private void OnOptPriceProgress(object sender, OptPriceCalcProgressEventArgs e)
		{
			OnProgress(new LogProgressEventArgs(e.Message));
		}

		/// <summary>
		/// The Progress.
		/// </summary>
		public event EventHandler<LogProgressEventArgs> Progress;

		/// <summary>
		/// The OnProgress.
		/// </summary>
		/// <param name="e">The <see cref="LogProgressEventArgs"/>.</param>
		private void OnProgress(LogProgressEventArgs e)
		{
			var temp = Progress;
			if (temp != null)
			{
				temp(this, e);
			}
		}
	}
}
