/*
 * Reads and writes the Group, User and Policy DynamoDB tables through the shared Table objects of
 * DynamoConnector, turning documents into the item types. Every list call scans its whole table.
 * Adds pick a new numeric id as the current maximum plus one and then write through the same put
 * as a modify, so an add differs from a modify only in the id it passes. Users are keyed by UPN,
 * and user lists join each user's GroupID to a freshly scanned group list to fill in the group
 * name.
 */
using System;
using System.Linq;
using Amazon.DynamoDBv2.DocumentModel;
using CytaNor_DynamoServer;
using CytaNor_Web.Model;
using static DynamoDB_UserConnector.Controller.DynamoConnector;

namespace CytaNor_Web.Controller
{
    public interface IGroupController
    {
        GroupCollection GetGroupList();
        void AddGroup(string groupName, string policyID, string parentGroup);
        void ModifyGroup(string groupID, string groupName, string policyID, string parentGroup);
    }

    public interface IUserController
    {
        UserCollection GetUserList();
        UserCollection GetUserListOfGroup(int gUid);
        void AddUser(string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup);
        void ModifyUser(string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup);
    }

    public interface IPolicyController
    {
        PolicyCollection GetPolicyList();
    }

    public class GroupController : IGroupController
    {
        public GroupCollection GetGroupList()
        {
            GroupCollection groups = new GroupCollection();
            // An empty ScanFilter with GetRemaining reads every item in the table, following all
            // result pages.
            groups.AddRange(Groups.Scan(new ScanFilter()).GetRemaining()
                .Select(d => new GroupItem(d["GUID"].AsInt(), d["ParentID"].AsInt(), d["GroupName"], d["PolicyID"], 0, 0)));
            return groups;
        }

        public void AddGroup(string groupName, string policyID, string parentGroup)
        {
            // DefaultIfEmpty gives 0 on an empty table, so the first group gets GUID 1; with GUIDs
            // 1, 2 and 5 stored, the new group gets 6.
            ModifyGroup((GetGroupList().Select(g => g.ShowGUID).DefaultIfEmpty().Max() + 1).ToString(), groupName, policyID, parentGroup);
        }

        public void ModifyGroup(string groupID, string groupName, string policyID, string parentGroup)
        {
            // PutItem replaces any item with the same GUID, so this both creates and overwrites;
            // Convert.ToInt32 throws FormatException on a non-numeric id and gives 0 for null.
            Groups.PutItem(new Document { { "GUID", Convert.ToInt32(groupID) }, { "ParentID", Convert.ToInt32(parentGroup) },
                { "GroupName", groupName }, { "PolicyID", policyID } });
        }
    }

    public class UserController : IUserController
    {
        public UserCollection GetUserList() => GetUsers(d => true);

        /// <summary>
        /// The group filter runs in memory after a full table scan, not inside DynamoDB.
        /// </summary>
        public UserCollection GetUserListOfGroup(int gUid) => GetUsers(d => d["GroupID"].AsInt() == gUid);

        private UserCollection GetUsers(Func<Document, bool> filter)
        {
            // The group list is loaded once per call and reused for every user's group-name
            // lookup.
            GroupCollection groups = new GroupController().GetGroupList();
            UserCollection users = new UserCollection();
            // Each user's GroupID must match an existing group's GUID, because Find gives null
            // otherwise and reading ShowGroupName from it throws.
            users.AddRange(Users.Scan(new ScanFilter()).GetRemaining().Where(filter).Select(d => new GroupUserOfGroupItem(d["UID"].AsInt(), d["DisplayName"], d["FirstName"],
                d["LastName"], d["UPN"], groups.Find(g => g.ShowGUID == d["GroupID"].AsInt()).ShowGroupName, d["PolicyID"], d["Phone"])));
            return users;
        }

        public void AddUser(string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup)
        {
            // GetItem looks the user up by the UPN hash key, so a non-null result means the UPN is
            // taken and the add is refused.
            if (Users.GetItem(upn) != null)
                throw new Exception("이미 등록된 UPN입니다.");
            // With stored UIDs 3 and 7 the new user gets 8; an empty table gives 0 + 1 = 1.
            int uid = GetUserList().Select(u => u.ShowUID).DefaultIfEmpty().Max() + 1;
            SaveUser(uid, upn, password, firstName, lastName, displayName, phone, policyID, parentGroup);
        }

        public void ModifyUser(string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup)
        {
            Document user = Users.GetItem(upn);
            if (user == null)
                throw new Exception("등록되지 않은 UPN입니다.");
            // The stored UID is reused, so modifying a user keeps its id and only the other
            // attributes change.
            SaveUser(user["UID"].AsInt(), upn, password, firstName, lastName, displayName, phone, policyID, parentGroup);
        }

        private void SaveUser(int uid, string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup)
        {
            // PutItem writes every attribute and replaces the whole item stored under this UPN.
            Users.PutItem(new Document { { "UPN", upn }, { "UID", uid }, { "Password", password }, { "FirstName", firstName },
                { "LastName", lastName }, { "DisplayName", displayName }, { "Phone", phone },
                { "PolicyID", policyID }, { "GroupID", Convert.ToInt32(parentGroup) } });
        }
    }

    public class PolicyController : IPolicyController
    {
        public PolicyCollection GetPolicyList()
        {
            PolicyCollection policies = new PolicyCollection();
            policies.AddRange(Policies.Scan(new ScanFilter()).GetRemaining()
                .Select(d => new PolicyItem { PolicyID = d["PolicyID"], PolicyName = d["PolicyName"] }));
            return policies;
        }
    }
}
