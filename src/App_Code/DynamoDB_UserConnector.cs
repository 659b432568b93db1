/*
 * Holds one DynamoDB client, built from the DynamoDBServiceURL app setting, and three static Table
 * handles shared by all controllers.
 */
using System.Configuration;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DocumentModel;

namespace DynamoDB_UserConnector.Controller
{
    public static class DynamoConnector
    {
        static readonly AmazonDynamoDBClient client = new AmazonDynamoDBClient(new AmazonDynamoDBConfig { ServiceURL = ConfigurationManager.AppSettings["DynamoDBServiceURL"] });

        public static readonly Table Groups = new TableBuilder(client, "Group").AddHashKey("GUID", DynamoDBEntryType.Numeric).Build();
        /// <summary>
        /// Unlike the other two tables, User is built with V2 entry conversion and empty string
        /// values enabled.
        /// </summary>
        public static readonly Table Users = new TableBuilder(client, "User", DynamoDBEntryConversion.V2, true, null).AddHashKey("UPN", DynamoDBEntryType.String).Build();
        public static readonly Table Policies = new TableBuilder(client, "Policy").AddHashKey("PolicyID", DynamoDBEntryType.String).Build();
    }
}
