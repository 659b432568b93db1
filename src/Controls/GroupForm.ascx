<%@ Control Language="C#" CodeFile="GroupForm.ascx.cs" Inherits="Controls_GroupForm" %>
<asp:PlaceHolder runat="server" Visible='<%# ID == "GroupDetails" %>'>그룹 <telerik:RadComboBox ID="ComboGroup" runat="server" DataSourceID="GroupSource" DataTextField="ShowGroupName" DataValueField="ShowGUID" /></asp:PlaceHolder>
그룹명 <asp:TextBox ID="GroupName" runat="server" />
정책 <telerik:RadComboBox ID="ComboPolicy" runat="server" DataSourceID="PolicySource" DataTextField="PolicyName" DataValueField="PolicyID" />
상위 그룹 <telerik:RadComboBox ID="ComboParentGroup" runat="server" DataSourceID="GroupSource" DataTextField="ShowGroupName" DataValueField="ShowGUID" />
<asp:Button ID="SaveBtn" runat="server" Text="저장" OnClick="SaveBtn_Click" />
