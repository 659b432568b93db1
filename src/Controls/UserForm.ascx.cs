/*
 * Turns the form's inputs into a UserInfo and raises both events on save; the add and modify
 * properties return the same new object built from the current field values.
 */
using System;
using CytaNor_Web.Model;

// AddUser and UserDetails.
public partial class Controls_UserForm : System.Web.UI.UserControl
{
    public event EventHandler UserAdded;
    public event EventHandler ModifyUserHandler;

    public UserInfo AddedUserInfo
    {
        get
        {
            return new UserInfo { UPN = Upn.Text, Password = Password.Text, FirstName = FirstName.Text, LastName = LastName.Text,
                DisplayName = DisplayName.Text, Phone = Phone.Text, PolicyID = ComboPolicy.SelectedValue,
                ParentGroup = ComboParentGroup.SelectedValue };
        }
    }

    /// <summary>
    /// Read after a save, this builds a fresh UserInfo from whatever the fields hold at that
    /// moment.
    /// </summary>
    public UserInfo ModifyUserInfo => AddedUserInfo;

    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        UserAdded?.Invoke(this, e);
        ModifyUserHandler?.Invoke(this, e);
    }
}
