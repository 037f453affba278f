// Written for the build: the class was missing from the first commit. It names the ways of clearing
// old backups for the settings editor and the job file (BackupTaskSettings reads and writes "Roll").
using System;

namespace ralraRex.UpdateServer.Tasks.Controls
{
	/// <summary>
	/// Описание способа очистки каталога резервных копий
	/// </summary>
	public class BackupTaskRollDescription
	{
		private static readonly BackupTaskRollDescription[] _all =
		{
			new BackupTaskRollDescription(BackupTaskRoll.Date, "Хранить дней"),
			new BackupTaskRollDescription(BackupTaskRoll.Count, "Хранить копий"),
			new BackupTaskRollDescription(BackupTaskRoll.Size, "Хранить мегабайт")
		};

		private BackupTaskRollDescription(BackupTaskRoll roll, string text)
		{
			Roll = roll;
			Text = text;
		}

		public BackupTaskRoll Roll { get; private set; }

		public string Text { get; private set; }

		public static BackupTaskRollDescription[] All
		{
			get { return (BackupTaskRollDescription[])_all.Clone(); }
		}

		public override string ToString()
		{
			return Text;
		}

		/// <summary>
		/// Имя способа для хранения в файле задания
		/// </summary>
		public static string ToString(BackupTaskRoll roll)
		{
			return roll.ToString();
		}

		/// <summary>
		/// Разбор имени способа из файла задания; пустое или неизвестное имя даёт false и способ по дате
		/// </summary>
		public static bool TryParse(string value, out BackupTaskRoll roll)
		{
			if (!string.IsNullOrEmpty(value) && Enum.IsDefined(typeof(BackupTaskRoll), value))
			{
				roll = (BackupTaskRoll)Enum.Parse(typeof(BackupTaskRoll), value);
				return true;
			}
			roll = BackupTaskRoll.Date;
			return false;
		}
	}
}
