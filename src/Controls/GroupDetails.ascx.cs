using System;
using CytaNor_Web.Model;

public partial class Controls_GroupDetails : System.Web.UI.UserControl
{
    public event EventHandler ModifyGroupHandler;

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
        if (ModifyGroupHandler != null)
            ModifyGroupHandler(this, e);
    }
}
