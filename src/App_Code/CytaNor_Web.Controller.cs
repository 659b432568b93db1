using System;
using System.Linq;
using Amazon.DynamoDBv2.DocumentModel;
using CytaNor_DynamoServer;
using DynamoDB_UserConnector.Controller;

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
            foreach (Document d in DynamoConnector.Groups.Scan(new ScanFilter()).GetRemaining())
            {
                groups.Add(new GroupItem(d["GUID"].AsInt(), d["ParentID"].AsInt(), d["GroupName"], d["PolicyID"], 0, 0));
            }
            return groups;
        }

        public void AddGroup(string groupName, string policyID, string parentGroup)
        {
            int guid = GetGroupList().Select(g => g.ShowGUID).DefaultIfEmpty(0).Max() + 1;
            ModifyGroup(guid.ToString(), groupName, policyID, parentGroup);
        }

        public void ModifyGroup(string groupID, string groupName, string policyID, string parentGroup)
        {
            DynamoConnector.Groups.PutItem(new Document { { "GUID", Convert.ToInt32(groupID) }, { "ParentID", Convert.ToInt32(parentGroup) },
                                                          { "GroupName", groupName }, { "PolicyID", policyID } });
        }
    }

    public class UserController : IUserController
    {
        public UserCollection GetUserList()
        {
            return ScanUsers(new ScanFilter());
        }

        public UserCollection GetUserListOfGroup(int gUid)
        {
            ScanFilter filter = new ScanFilter();
            filter.AddCondition("GroupID", ScanOperator.Equal, gUid);
            return ScanUsers(filter);
        }

        private UserCollection ScanUsers(ScanFilter filter)
        {
            GroupCollection groups = new GroupController().GetGroupList();
            UserCollection users = new UserCollection();
            foreach (Document d in DynamoConnector.Users.Scan(filter).GetRemaining())
            {
                users.Add(new UserItem
                {
                    ShowUID = d["UID"].AsInt(), ShowUserName = d["DisplayName"], FirstName = d["FirstName"], Lastname = d["LastName"],
                    ShowUpn = d["UPN"], GetPolicy = d["PolicyID"], ShowPhone = d["Phone"],
                    ShowGroupName = groups.Where(g => g.ShowGUID == d["GroupID"].AsInt()).Select(g => g.ShowGroupName).FirstOrDefault()
                });
            }
            return users;
        }

        public void AddUser(string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup)
        {
            if (DynamoConnector.Users.GetItem(upn) != null)
                throw new Exception("이미 등록된 UPN입니다.");
            int uid = GetUserList().Select(u => u.ShowUID).DefaultIfEmpty(0).Max() + 1;
            SaveUser(uid, upn, password, firstName, lastName, displayName, phone, policyID, parentGroup);
        }

        public void ModifyUser(string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup)
        {
            Document user = DynamoConnector.Users.GetItem(upn);
            if (user == null)
                throw new Exception("등록되지 않은 UPN입니다.");
            SaveUser(user["UID"].AsInt(), upn, password, firstName, lastName, displayName, phone, policyID, parentGroup);
        }

        private void SaveUser(int uid, string upn, string password, string firstName, string lastName, string displayName, string phone, string policyID, string parentGroup)
        {
            DynamoConnector.Users.PutItem(new Document { { "UPN", upn }, { "UID", uid }, { "Password", password }, { "FirstName", firstName },
                                                         { "LastName", lastName }, { "DisplayName", displayName }, { "Phone", phone },
                                                         { "PolicyID", policyID }, { "GroupID", Convert.ToInt32(parentGroup) } });
        }
    }

    public class PolicyController : IPolicyController
    {
        public PolicyCollection GetPolicyList()
        {
            PolicyCollection policies = new PolicyCollection();
            foreach (Document d in DynamoConnector.Policies.Scan(new ScanFilter()).GetRemaining())
            {
                policies.Add(new PolicyItem { PolicyID = d["PolicyID"], PolicyName = d["PolicyName"] });
            }
            return policies;
        }
    }
}
