// Stand-in for Telerik.Web.UI on System.Web's controls. Postbacks are full, so AJAX settings need no work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadTreeNodeEventArgs : EventArgs
    {
        public TreeNode Node { get; set; }
    }

    public class RadTreeView : TreeView
    {
        public string DataFieldID { get; set; }
        public string DataFieldParentID { get; set; }
        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public new object DataSource { get; set; }
        public event EventHandler<RadTreeNodeEventArgs> NodeClick;

        // An item whose parent id matches no item's id is a top node.
        protected override void PerformDataBinding()
        {
            IEnumerable<object> items = (IEnumerable<object>)DataSource;
            Nodes.Clear();
            AddNodes(Nodes, items, i => !items.Any(p => Field(p, DataFieldID) == Field(i, DataFieldParentID)));
        }

        private void AddNodes(TreeNodeCollection nodes, IEnumerable<object> items, Func<object, bool> isChild)
        {
            foreach (object item in items.Where(isChild))
            {
                TreeNode node = new TreeNode(Field(item, DataTextField), Field(item, DataValueField));
                nodes.Add(node);
                AddNodes(node.ChildNodes, items, i => Field(i, DataFieldParentID) == Field(item, DataFieldID));
            }
        }

        private static string Field(object item, string field) => DataBinder.Eval(item, field).ToString();

        protected override void OnSelectedNodeChanged(EventArgs e)
        {
            base.OnSelectedNodeChanged(e);
            NodeClick?.Invoke(this, new RadTreeNodeEventArgs { Node = SelectedNode });
        }
    }

    public class GridNeedDataSourceEventArgs : EventArgs { }

    public class GridCommandEventArgs : EventArgs { }

    public class GridItem { }

    public class RadGrid : GridView
    {
        public event EventHandler<GridNeedDataSourceEventArgs> NeedDataSource;

        /// <summary>
        /// This list starts empty and nothing here adds to it, unlike Telerik's RadGrid, whose
        /// SelectedItems holds the rows the user has selected.
        /// </summary>
        public List<GridItem> SelectedItems = new List<GridItem>();

        public void Rebind()
        {
            NeedDataSource?.Invoke(this, new GridNeedDataSourceEventArgs());
            DataBind();
        }
    }

    public class RadComboBox : DropDownList { }

    public class RadAjaxLoadingPanel : Panel { }

    public class RadAjaxManager : Control
    {
        public RadAjaxManager AjaxSettings => this;

        public void AddAjaxSetting(Control initiator, Control updatedControl, RadAjaxLoadingPanel loadingPanel)
        {
        }
    }
}
