using System.Windows.Forms;
using Aspose.Email.Storage.Pst;

namespace LanlaNex
{
    /// <summary>
    /// A folder of a loaded store and the tree node whose check box selects it.
    /// </summary>
    public class clsFolderList
    {
        public TreeNode TreeNode { get; set; }
        public FolderInfo folderInfo { get; set; }
    }
}
