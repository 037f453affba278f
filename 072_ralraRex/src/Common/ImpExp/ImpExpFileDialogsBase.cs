/*
 * Builds and shows a Windows Forms open or save file dialog, chosen by the type passed to the
 * constructor. RunDialog creates a new dialog on every call and stores it. Dialog therefore stays
 * null until the first RunDialog and afterwards holds the last dialog created.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Common.ImpExp
{
	public class ImpExpFileDialogsBase
	{
		#region Поля
		private string _FileFilter = "Все файлы (*.*)|*.*";
		private EFileDialogsType _FileDialogType;
		private FileDialog _Dialog;
		#endregion

		#region Конструкторы
		public ImpExpFileDialogsBase(EFileDialogsType pType)
		{
			_FileDialogType = pType;
		}
		#endregion

		#region Методы		
		public DialogResult RunDialog()
		{
			_Dialog = GetDialog();
			
			if (_Dialog != null)
			{
				return _Dialog.ShowDialog();
			}
			// An unknown dialog type shows nothing and reports Cancel.
			return DialogResult.Cancel;
		}
		
		private FileDialog GetDialog()
		{
			switch (_FileDialogType)
			{
					// Both open variants are configured identically, and both require the chosen
					// file to exist.
					case EFileDialogsType.fdtOpenFile:
					OpenFileDialog fdOpen = new OpenFileDialog();
					fdOpen.Filter = FileFilter;
					fdOpen.RestoreDirectory = true;
					fdOpen.CheckFileExists = true;
					return fdOpen;
					
					case EFileDialogsType.fdtSaveFile:
					SaveFileDialog fdSave = new SaveFileDialog();
					fdSave.Filter = _FileFilter;
					fdSave.RestoreDirectory = true;
					return fdSave;
					
					case EFileDialogsType.fdtOpenFileAndCheckExist:
					OpenFileDialog fdOpenCheck = new OpenFileDialog();
					fdOpenCheck.Filter = FileFilter;
					fdOpenCheck.RestoreDirectory = true;
					fdOpenCheck.CheckFileExists = true;
					return fdOpenCheck;
			}
			return null;
		}
		#endregion

		#region Свойства
		/// <summary>
		/// Subclasses override this to put their own masks in front of the default all-files mask.
		/// </summary>
		[Browsable(true), Description("Свойство - \"Маска на файлы\"")]
		public virtual string FileFilter
		{
			get
			{
				return _FileFilter;
			}
		}

		public FileDialog Dialog
		{
			get
			{
				return _Dialog;
			}
		}
		#endregion
	}
}
