<%@ Page Language="C#" CodeFile="GroupManage.aspx.cs" Inherits="View_Page_User_GroupManage" %>
<%@ Register TagPrefix="uc" TagName="GroupForm" Src="~/Controls/GroupForm.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserForm" Src="~/Controls/UserForm.ascx" %>
<!DOCTYPE html>
<meta charset="utf-8">
<title>조직도 관리</title>
<form runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
    <telerik:RadAjaxLoadingPanel ID="RadAjaxLoadingPanel1" runat="server" />
    <asp:ObjectDataSource ID="GroupSource" runat="server" TypeName="CytaNor_Web.Controller.GroupController" SelectMethod="GetGroupList" />
    <asp:ObjectDataSource ID="PolicySource" runat="server" TypeName="CytaNor_Web.Controller.PolicyController" SelectMethod="GetPolicyList" />
    <telerik:RadTreeView ID="GroupTreeView" runat="server" DataFieldID="ShowGUID" DataFieldParentID="ShowParentID"
        DataTextField="ShowGroupName" DataValueField="ShowGUID" OnNodeClick="GroupTreeView_NodeClick" />
    <telerik:RadGrid ID="GroupUserGrid" runat="server" OnNeedDataSource="GroupUserGrid_NeedDataSource" />
    <asp:Panel ID="GroupDetailPanel" runat="server">
        <h3>그룹 변경</h3>
        <uc:GroupForm ID="GroupDetails" runat="server" />
        <h3>사용자 변경</h3>
        <uc:UserForm ID="UserDetails" runat="server" />
    </asp:Panel>
    <h3>그룹 추가</h3>
    <uc:GroupForm ID="AddGroup" runat="server" />
    <h3>사용자 추가</h3>
    <uc:UserForm ID="AddUser" runat="server" />
</form>
