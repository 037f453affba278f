/*
 * Moves the classifier tree from a grid row. If the row's group sits directly under the current
 * tree node, the tree moves into that group; otherwise it moves to the group's parent.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.Dictionary.Client.Actions.ATS_Classifier
{
    internal class ChangeGroupAction : BaseAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                long id = gridController.RowId(row);
                ATS_CLASSIFIER atsClassifier = BusinessLogicInterface.Load(id);
                // Groups above level 3 are ignored, and the tree stays where it is.
                if (atsClassifier.Level <= 3)
                {
                    // Example: the tree is on node 10. A row whose group has parent 10 selects
                    // that group, while a row whose group has parent 7 selects node 7.
                    if (!IsSubfolder(GetTreeComponent(gridController.PluginForm).CatalogId, atsClassifier.IdAtsClassifier))
                    {
                        GetTreeComponent(gridController.PluginForm).SelectNode(atsClassifier.IdParent);
                    }
                    else
                    {
                        GetTreeComponent(gridController.PluginForm).SelectNode(atsClassifier.IdAtsClassifier);
                    }
                }
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        /// <summary>
        /// Проверяет, является ли idFolderParent папкой или ее родителем для idFolderChild
        /// </summary>
        /// <param name="idFolderParent">Предполагаемый родитель</param>
        /// <param name="idFolderChild">Предполагаемый потомок</param>
        /// <returns>true - если первый параметр является родетелем второго</returns>
        private bool IsSubfolder(long idFolderParent, long idFolderChild)
        {
            // Only the direct parent link is compared, so for a grandchild this returns false.
            ATS_CLASSIFIER group = BusinessLogicInterface.Load(idFolderChild);
            return group.IdParent == idFolderParent;
        }
    }
}
