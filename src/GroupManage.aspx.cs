/*
 * Runs a Telerik-based page for browsing groups and adding or editing groups and users. Every
 * request reloads the group list and puts a synthetic root item in front of it. It then rebuilds
 * the grid for the group id kept in view state. Tree clicks change that id. Save events from the
 * add and detail user controls call the controllers and then reload the group list and grid. Each
 * message reaches the browser as a single JavaScript alert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using CytaNor_DynamoServer;
using DynamoDB_UserConnector.Controller;
using CytaNor_Web.Model;
using CytaNor_Web.Controller;

public partial class View_Page_User_GroupManage : System.Web.UI.Page
{
    /// <summary>
    /// The page is created anew for each request, so these controllers and collections only live
    /// for one request; only SelectedGroupGuid survives postbacks.
    /// </summary>
    private IPolicyController pController = new PolicyController();
    private IGroupController gController = new GroupController();
    private IUserController uController = new UserController();
    UserCollection uCollection = new UserCollection();
    /// <summary>
    /// Must be filled before GroupUserGridRebind runs, because that method looks up child groups
    /// and parent names in it.
    /// </summary>
    GroupCollection gCollection;
    PolicyCollection pCollection;
    /// <summary>
    /// In view state: it survives postbacks and is each visitor's own.
    /// </summary>
    int SelectedGroupGuid
    {
        // 0 means nothing is selected. The root node's id is -1, so clicking the root stores -1,
        // which is not treated as empty.
        get { return (int)(ViewState["SelectedGroupGuid"] ?? 0); }
        set { ViewState["SelectedGroupGuid"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Event subscriptions are not kept across requests, so they are attached again on every
        // load.
        GroupDetails.ModifyGroupHandler += new EventHandler(GroupModifySomeThing);
        UserDetails.ModifyUserHandler += new EventHandler(UserModifySomeThing);
        GroupItem rootNode;
        // The root gets id -1 and parent 0, so groups whose parent is -1 appear as its children in
        // the grid.
        rootNode = new GroupItem(-1, 0, "조직도", "", 0, 0); 
        gCollection = gController.GetGroupList();
        gCollection.Insert(0, rootNode);

        // Control events such as saves fire after Load. The handlers below therefore reload the
        // list and grid again so the grid shows their changes.
        GroupUserGridRebind(SelectedGroupGuid);

        //GroupAdd
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(AddGroup.FindControl("SaveBtn"), GroupTreeView, RadAjaxLoadingPanel1);
        // Each save button gets its targets re-registered on every request. A save then refreshes
        // the tree and grid through an AJAX update under the loading panel.
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(AddGroup.FindControl("SaveBtn"), GroupUserGrid, RadAjaxLoadingPanel1);
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(AddGroup.FindControl("SaveBtn"), AddGroup.FindControl("ComboParentGroup"), RadAjaxLoadingPanel1);
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(AddGroup.FindControl("SaveBtn"), GroupDetails.FindControl("ComboParentGroup"), RadAjaxLoadingPanel1);

        //UserAdd
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(AddUser.FindControl("SaveBtn"), GroupTreeView, RadAjaxLoadingPanel1);
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(AddUser.FindControl("SaveBtn"), GroupUserGrid, RadAjaxLoadingPanel1);

        //ModifyGroup
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(GroupDetails.FindControl("SaveBtn"), GroupTreeView, RadAjaxLoadingPanel1);
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(GroupDetails.FindControl("SaveBtn"), GroupUserGrid, RadAjaxLoadingPanel1);
        
        //UserModify
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(UserDetails.FindControl("SaveBtn"), GroupTreeView, RadAjaxLoadingPanel1);
        this.RadAjaxManager1.AjaxSettings.AddAjaxSetting(UserDetails.FindControl("SaveBtn"), GroupUserGrid, RadAjaxLoadingPanel1);


        // On the first visit SelectedGroupGuid is 0, so the rebind above returned early and the
        // grid binds the initially empty user collection.
        if (!Page.IsPostBack)
        {
            //Initial Binding
            BindToIEnumerable(GroupTreeView);
            GroupUserGrid.DataSource = this.uCollection;
            GroupDetailPanel.Visible = true;

            pCollection = pController.GetPolicyList();
            this.Page.DataBind();
        }
        else
        {
            // The add-controls' events are hooked only on postbacks, since they can only be raised
            // by a posted save.
            AddGroup.GroupAdded += new EventHandler(GroupAddedSomeThing);
            AddUser.UserAdded += new EventHandler(UserAddedSomeThing);
        }
    }


    private GridItem GetSelectedRowInfo()
    {
        // Needs at least one selected row; indexing an empty selection throws.
        return this.GroupUserGrid.SelectedItems[0];
    }


    public string getClientID(Control control)
    {
        return control.ClientID;
    }

    private void BindToIEnumerable(RadTreeView treeView)
    {
        GroupItem rootNode = new GroupItem(-1, 0, "조직도", "", 0, 0);
        // Replacing gCollection here lets a later grid rebuild in the same request see the fresh
        // list.
        gCollection = gController.GetGroupList();
        gCollection.Insert(0, rootNode);
        treeView.DataSource = gCollection;
        treeView.DataBind();
    }

    protected void GroupTreeView_NodeClick(object sender, Telerik.Web.UI.RadTreeNodeEventArgs e)
    {
        try { 
            // A node value that is not a number keeps the previous selection; the error is shown.
            SelectedGroupGuid = Convert.ToInt32(e.Node.Value);
            // If this throws, the catch shows the message. SelectedGroupGuid may already hold the
            // new id by then.
            GroupUserGridRebind(SelectedGroupGuid);
        }
        catch (Exception ex){ ShowMessege(ex.Message); }
    }

    private void GroupUserGridRebind(int gUid)
    {
        // This tests the stored selection, not gUid, so callers passing another id are still blocked
        // while nothing is selected.
        if (SelectedGroupGuid == 0)
            return;

        uCollection = uController.GetUserListOfGroup(gUid);
        GroupUserOfGroupCollection collection = new GroupUserOfGroupCollection();

        // Lists the direct child groups of gUid first. The users of gUid are appended after them.
        foreach (var item in gCollection.Where(p => p.ShowParentID == gUid))
        {
            // Finds the selected group itself. First throws if that group is missing from the
            // reloaded list while children still point to it.
            string tempParentName = gCollection.Where(g => g.ShowGUID == item.ShowParentID).Select(g => g.ShowGroupName).First();
            // Group rows carry "-" in the UPN column and empty first and last names and phone.
            collection.Add(new GroupUserOfGroupItem(item.ShowGUID, item.ShowGroupName, "", "", "-", tempParentName, item.GetPolicy, ""));
        }

        foreach (var item in uCollection)
        {
            collection.Add(new GroupUserOfGroupItem(item.ShowUID, item.ShowUserName, item.FirstName, item.Lastname, item.ShowUpn, item.ShowGroupName, item.GetPolicy, item.ShowPhone));
        }
       
        // Both the grid and uCollection point at the combined list, so NeedDataSource during
        // Rebind returns the same rows.
        GroupUserGrid.DataSource = uCollection = collection;
        GroupUserGrid.Rebind(); //performs a binding and a rebind
    }

    protected void GroupUserGrid_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
    {
        // The list GroupUserGridRebind built: child groups, then users.
        this.GroupUserGrid.DataSource = uCollection;
    }

    protected void GroupUserGrid_ItemCommand(object sender, GridCommandEventArgs e)
    {

    }

   

    protected void Content_Load(object sender, EventArgs e)
    {

    }

    protected void GroupAddedSomeThing(object sender, EventArgs e)
    {
        // 추가 로직
        try
        {
            // Only an empty string is rejected here; any other name goes to the controller.
            if (AddGroup.AddedGroupInfo.GroupName == "")
            {
                ShowMessege("그룹명을 입력하여 주시기 바랍니다.");
                return;
            }
            
            // The policy and parent group are passed as the combo boxes' selected value strings.
            gController.AddGroup(AddGroup.AddedGroupInfo.GroupName, ((RadComboBox)AddGroup.FindControl("ComboPolicy")).SelectedValue, ((RadComboBox)AddGroup.FindControl("ComboParentGroup")).SelectedValue);
            
            RebindGroupList();
            ShowMessege("그룹추가가 완료되었습니다.");
            // The tree is rebound after the grid. The parent-group combo is bound again so the new
            // group appears as a choice.
            BindToIEnumerable(GroupTreeView);
            ((RadComboBox)AddGroup.FindControl("ComboParentGroup")).DataBind();
        }
        catch (Exception ex)
        {
            ShowMessege(ex.Message);
        }
    }
    
    protected void UserModifySomeThing(object sender, EventArgs e)
    {
        try
        {
            uController.GetUserList();
            if (UserDetails.ModifyUserInfo.DisplayName == "")
            {
                ShowMessege("표시이름 항목을 입력하여 주시기 바랍니다.");
                return;
            }
            uController.ModifyUser(UserDetails.ModifyUserInfo.UPN, UserDetails.ModifyUserInfo.Password, UserDetails.ModifyUserInfo.FirstName, 
                                    UserDetails.ModifyUserInfo.LastName, UserDetails.ModifyUserInfo.DisplayName, UserDetails.ModifyUserInfo.Phone, 
                                    UserDetails.ModifyUserInfo.PolicyID, UserDetails.ModifyUserInfo.ParentGroup); 
            // Reloads groups and the grid only; the tree is not rebound after user changes.
            this.RebindGroupList();
            ShowMessege("사용자 변경이 완료되었습니다.");
        }
        catch (Exception ex)
        {
            ShowMessege(ex.Message);
        }
    }
    protected void UserAddedSomeThing(object sender, EventArgs e)
    {
        try
        {
            UserInfo info = AddUser.AddedUserInfo;
            if (info.DisplayName == "")
            {
                ShowMessege("표시이름 항목을 입력하여 주시기 바랍니다.");
                return;
            }
            // A user is added under info.ParentGroup, and the grid then refreshes the currently
            // selected group.
            uController.AddUser(info.UPN, info.Password, info.FirstName, info.LastName, info.DisplayName, info.Phone, info.PolicyID, info.ParentGroup);
            this.RebindGroupList();
            ShowMessege("사용자 추가가 완료되었습니다.");
        }
        catch (Exception ex)
        {
            ShowMessege(ex.Message);
        }
    }
    protected void GroupModifySomeThing(object sender, EventArgs e)
    {
        try
        {
            if (GroupDetails.ModifyGroupInfo.GroupName == "")
            {
                ShowMessege("그룹명 입력하여 주시기 바랍니다.");
                return;
            }
            // Group changes rebind the tree below so renamed or moved groups show in it.
            gController.ModifyGroup(GroupDetails.ModifyGroupInfo.GroupID, GroupDetails.ModifyGroupInfo.GroupName, GroupDetails.ModifyGroupInfo.PolicyID,
                                    GroupDetails.ModifyGroupInfo.ParentGroup);
            this.RebindGroupList();
            ShowMessege("그룹변경이 완료되었습니다.");
            BindToIEnumerable(GroupTreeView);
        }
        catch (Exception ex)
        {
            ShowMessege(ex.Message);
        }
    }

    private void RebindGroupList()
    {
        try
        {
            GroupItem rootNode;
            rootNode = new GroupItem(-1, 0, "조직도", "", 0, 0); 
            gCollection = gController.GetGroupList();
            gCollection.Insert(0, rootNode);
            // Errors while reloading are shown here and swallowed. The caller then goes on to
            // register its success message.
            GroupUserGridRebind(SelectedGroupGuid);
        }
        catch (Exception ex)
        {
            ShowMessege(ex.Message);
        }
    }

    protected void ShowMessege(string msg)
    {
        // JavaScriptStringEncode escapes quotes and backslashes, so the message cannot end the
        // string literal early.
        string script = "alert(\"" + HttpUtility.JavaScriptStringEncode(msg) + "\");";
        // Repeated registrations with the same type and key in one response are ignored, so only
        // the first message of a request is shown; e.g. a reload error hides the later success
        // message.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "ServerControlScript", script, true);
    }

    /// <summary>
    /// Has no body, so a cell selection change does nothing on the server.
    /// </summary>
    protected void GroupUserGrid_SelectedCellChanged(object sender, EventArgs e)
    {
    }
}
