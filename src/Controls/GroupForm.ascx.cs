using System;
using CytaNor_Web.Model;

// Serves as AddGroup and as GroupDetails; only the one that the page listens to for changes shows the group
// to change.
public partial class Controls_GroupForm : System.Web.UI.UserControl
{
    public event EventHandler GroupAdded;
    public event EventHandler ModifyGroupHandler;

    public GroupInfo AddedGroupInfo
    {
        get { return ModifyGroupInfo; }
    }

    public GroupInfo ModifyGroupInfo
    {
        get
        {
            return new GroupInfo { GroupID = ComboGroup.SelectedValue, GroupName = GroupName.Text, PolicyID = ComboPolicy.SelectedValue,
                                   ParentGroup = ComboParentGroup.SelectedValue };
        }
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        GroupChoice.Visible = ModifyGroupHandler != null;
    }

    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        GroupAdded?.Invoke(this, e);
        ModifyGroupHandler?.Invoke(this, e);
    }
}
