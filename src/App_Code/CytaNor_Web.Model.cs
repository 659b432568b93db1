/*
 * Carries form input as strings from the user controls to the controllers, and adds a UserItem
 * subclass whose constructor fills every property in one call when users are read from the table.
 */
using CytaNor_DynamoServer;

namespace CytaNor_Web.Model
{
    public class GroupInfo
    {
        public string GroupID;
        public string GroupName;
        public string PolicyID;
        public string ParentGroup;
    }

    public class UserInfo
    {
        public string UPN;
        public string Password;
        public string FirstName;
        public string LastName;
        public string DisplayName;
        public string Phone;
        public string PolicyID;
        public string ParentGroup;
    }

    /// <summary>
    /// Built by UserController for each user document; name receives the DisplayName attribute.
    /// </summary>
    public class GroupUserOfGroupItem : UserItem
    {
        public GroupUserOfGroupItem(int id, string name, string firstName, string lastName, string upn, string groupName, string policy, string phone)
        {
            ShowUID = id;
            ShowUserName = name;
            FirstName = firstName;
            Lastname = lastName;
            ShowUpn = upn;
            ShowGroupName = groupName;
            GetPolicy = policy;
            ShowPhone = phone;
        }
    }

    public class GroupUserOfGroupCollection : UserCollection { }
}
