/*
 * Business logic for Folder objects, backed by Folder_DALC. LocalizeObject places imported objects
 * into a folder tree. Under the folder with ID 1 it finds or creates an "Import" folder, and under
 * that a folder named after the source branch code. It then writes that folder's ID into the
 * object's ID_FOLDER property when the object has one.
 */
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;


namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for Folder_BL.
	/// </summary>
    [DisplayNameEx("Каталог")]
    [BLCategory("Сервис\\Системные")]
    public class Folder_BL : BusinessLogicBase, IFolder_BL, IServerPluginBase, ILocalizer_BL
	{
		#region Variables

		private Folder_DALC folderDALC = null;

		#endregion

		#region Constructors

		public Folder_BL()
		{
			// The DALC is created per instance and exposed through mainDALC for the inherited data
			// operations.
			folderDALC = new Folder_DALC();
		}

		#endregion

        public override DALCBase mainDALC
        {
            get { return folderDALC; }
        }

        public void LocalizeObject(object obj, string sourceEnterpriseBranchCode)
        {
            string nameRoot = "Import";
            // The "Import" folder is identified by parent folder 1 and its name.
            Folder rootFolder = (Folder)GetObject(new ParamSet("ID_PARENT_FOLDER", 1).And("NAME", nameRoot));
            Folder folder = null;
            // A freshly created root has no children yet, so the branch lookup runs only in the
            // else branch, and folder stays null and is created below.
            if (rootFolder == null)
            {
                rootFolder = new Folder();
                rootFolder.ID_PARENT_FOLDER = 1;
                rootFolder.INHERITED = false;
                rootFolder.NAME = nameRoot;
                this.Insert(rootFolder);
            }
            else
            {
                folder = (Folder)this.GetObject(new ParamSet("ID_PARENT_FOLDER", rootFolder.ID_FOLDER).And("NAME", sourceEnterpriseBranchCode));
            }
            // Creates the branch folder when it is missing, so each branch code gets exactly one
            // folder under "Import". It takes its parent ID from rootFolder, which must already
            // hold its ID after Insert.
            if (folder == null)
            {
                folder = new Folder();
                folder.ID_PARENT_FOLDER = rootFolder.ID_FOLDER;
                folder.INHERITED = false;
                folder.NAME = sourceEnterpriseBranchCode;
                this.Insert(folder);
            }
            // Objects without an ID_FOLDER property are left unchanged, while the folders are
            // still created.
            IPropertyAccessHelper propAccessHelper = PropertyAccessHelperFactory.Create(obj.GetType());
            System.ComponentModel.PropertyDescriptor propertyDescriptor = propAccessHelper.GetPropertyDescriptor("ID_FOLDER");
            if (propertyDescriptor != null)
                propertyDescriptor.SetValue(obj, folder.ID_FOLDER);
        }

        /// <summary>
        /// The interface's Delete(long) forwards to the inherited Delete overload that takes the
        /// id.
        /// </summary>
        void IServerPluginBase.Delete(long objectID)
        {
            Delete(objectID);
        }
	}
}
