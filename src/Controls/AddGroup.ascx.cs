using System;
using CytaNor_Web.Model;

public partial class Controls_AddGroup : System.Web.UI.UserControl
{
    public event EventHandler GroupAdded;

    public GroupInfo AddedGroupInfo
    {
        get { return new GroupInfo { GroupName = GroupName.Text }; }
    }

    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        if (GroupAdded != null)
            GroupAdded(this, e);
    }
}
