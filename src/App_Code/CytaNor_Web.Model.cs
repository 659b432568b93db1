using CytaNor_DynamoServer;

namespace CytaNor_Web.Model
{
    public class GroupInfo
    {
        public string GroupID { get; set; }
        public string GroupName { get; set; }
        public string PolicyID { get; set; }
        public string ParentGroup { get; set; }
    }

    public class UserInfo
    {
        public string UPN { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public string Phone { get; set; }
        public string PolicyID { get; set; }
        public string ParentGroup { get; set; }
    }

    // A row of the grid: a child group (UPN "-") or a user of the selected group.
    public class GrouUserOfGroupItem : UserItem
    {
        public GrouUserOfGroupItem(int id, string name, string firstName, string lastName, string upn, string groupName, string policy, string phone)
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

    public class GroupUserOfGroupCollection : UserCollection
    {
    }
}
