/*
 * Turns the form's inputs into a GroupInfo and raises both of its events on save, so a host page
 * subscribes to whichever one matches its use.
 */
using System;
using CytaNor_Web.Model;

// AddGroup and GroupDetails; only the latter shows the group to change.
public partial class Controls_GroupForm : System.Web.UI.UserControl
{
    public event EventHandler GroupAdded;
    public event EventHandler ModifyGroupHandler;

    public GroupInfo AddedGroupInfo => ModifyGroupInfo;

    public GroupInfo ModifyGroupInfo
    {
        get
        {
            return new GroupInfo { GroupID = ComboGroup.SelectedValue, GroupName = GroupName.Text, PolicyID = ComboPolicy.SelectedValue,
                ParentGroup = ComboParentGroup.SelectedValue };
        }
    }

    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        // Both events fire on every click; only the handlers a page has attached do any work.
        GroupAdded?.Invoke(this, e);
        ModifyGroupHandler?.Invoke(this, e);
    }
}
