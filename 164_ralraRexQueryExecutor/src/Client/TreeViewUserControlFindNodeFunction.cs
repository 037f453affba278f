/*
 * Declares a delegate type that tests a Windows Forms tree node and returns a bool.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.QueryExecutor.BusinessLogic;
using ralraRex.QueryExecutor.BusinessObject;

namespace ralraRex.QueryExecutor.Client
{
    public delegate bool TreeViewUserControlFindNodeFunction(TreeNode treeNode);

}
