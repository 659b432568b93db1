<%@ Control Language="C#" CodeFile="UserForm.ascx.cs" Inherits="Controls_UserForm" %>
UPN <asp:TextBox ID="Upn" runat="server" />
비밀번호 <asp:TextBox ID="Password" runat="server" TextMode="Password" />
성 <asp:TextBox ID="LastName" runat="server" />
이름 <asp:TextBox ID="FirstName" runat="server" />
표시이름 <asp:TextBox ID="DisplayName" runat="server" />
전화번호 <asp:TextBox ID="Phone" runat="server" />
정책 <telerik:RadComboBox ID="ComboPolicy" runat="server" DataSourceID="PolicySource" DataTextField="PolicyName" DataValueField="PolicyID" />
상위 그룹 <telerik:RadComboBox ID="ComboParentGroup" runat="server" DataSourceID="GroupSource" DataTextField="ShowGroupName" DataValueField="ShowGUID" />
<asp:Button ID="SaveBtn" runat="server" Text="저장" OnClick="SaveBtn_Click" />
