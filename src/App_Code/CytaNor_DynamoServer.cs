/*
 * Plain view models for groups, users and policies, plus list types that hold them. The
 * controllers fill these from DynamoDB documents, and the pages bind to their properties.
 */
using System.Collections.Generic;

namespace CytaNor_DynamoServer
{
    public class GroupItem
    {
        public GroupItem(int guid, int parentID, string groupName, string policy, int depth, int order)
        {
            ShowGUID = guid;
            ShowParentID = parentID;
            ShowGroupName = groupName;
            GetPolicy = policy;
        }

        public int ShowGUID { get; set; }
        public int ShowParentID { get; set; }
        public string ShowGroupName { get; set; }
        /// <summary>
        /// Holds the group's PolicyID string as stored in the table, not a policy name.
        /// </summary>
        public string GetPolicy { get; set; }
    }

    public class UserItem
    {
        public int ShowUID { get; set; }
        public string ShowUserName { get; set; }
        public string FirstName { get; set; }
        public string Lastname { get; set; }
        public string ShowUpn { get; set; }
        /// <summary>
        /// Filled with the name of the group whose GUID equals the user's stored GroupID, looked up
        /// by UserController when users are listed.
        /// </summary>
        public string ShowGroupName { get; set; }
        public string GetPolicy { get; set; }
        public string ShowPhone { get; set; }
    }

    public class PolicyItem
    {
        public string PolicyID { get; set; }
        public string PolicyName { get; set; }
    }

    public class GroupCollection : List<GroupItem> { }

    public class UserCollection : List<UserItem> { }

    public class PolicyCollection : List<PolicyItem> { }
}
