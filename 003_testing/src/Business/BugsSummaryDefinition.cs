/*
 * Supplies a fixed XML description of the BugsSummary table, covering its twelve columns, three
 * kinds of foreign-key link, record permissions and concurrency setting, so that other code can
 * read the table's shape from text instead of from the database. The text is built once, by the
 * static field initializer, from concatenated string literals. After that, every call to
 * GetXMLString returns that same text. Nothing is parsed or checked in this file, so a mismatched
 * tag added while editing the literal only shows up in whatever code reads the result.
 */
namespace testing.Business
{
	/// <summary>
	/// Holds no instance state and is only used through its static member. In the definition, each
	/// Column's InternalName equals its ColumnNum, and its Priority is one higher. For example,
	/// PriorityID is column 3 with Priority 4, and ImageAttachment is column 11 with Priority 12.
	/// BugId is the only primary key and the only identity, computed and read-only column. userID,
	/// PriorityID and StatusID must be filled in. Assigned and FixedBy may be null. userID,
	/// Assigned and FixedBy all point at UsersTable.UserID and display LastName.
	/// </summary>
	public class BugsSummaryDefinition
	{
		/// <summary>
		/// Returns a string containing the XML Definition for this class.
		/// </summary>
		public static string GetXMLString()
		{
			// Returns the single string assigned by the field initializer, so repeated calls give
			// equal text with no parsing or copying work. Any edit to the literal changes what
			// every caller sees, including the column lengths: 450 for the three nvarchar columns,
			// 1073741823 for Note and 2147483647 for ImageAttachment. The same goes for the Y
			// values of the four permission flags, each sourced from the database, and the
			// BinaryChecksum concurrency method.
			return _DefinitionString;
		}

		/// <summary>
		/// Declares the XML Definition as a string.
		/// </summary>
		private static string _DefinitionString = "<XMLDefinition Generator=\"Iron Speed Designer\" Version=\"5.2\" " + "Type=\"GENERIC\"><ColumnDefinition><Column InternalName=\"0\" " + 
	"Priority=\"1\" ColumnNum=\"0\"><columnName>BugId</columnName><columnUIName>" + "Bug</columnUIName><columnType>Number</columnType><columnDBType>int</" + 
	"columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></" + "columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</" + 
	"columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><" + 
	"columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</" + 
	"columnPermanent><columnComputed>Y</columnComputed><columnIdentity>Y</" + 
	"columnIdentity><columnReadOnly>Y</columnReadOnly><columnRequired>N</" + "columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth>" + 
	"<columnTableAliasName></columnTableAliasName></Column><Column " + 
	"InternalName=\"1\" Priority=\"2\" ColumnNum=\"1\"><columnName>Date</columnName><" + "columnUIName>Date</columnUIName><columnType>Date</columnType><" + 
	"columnDBType>smalldatetime</columnDBType><columnLengthSet></columnLengthSet><" + "columnDefault></columnDefault><columnDBDefault></columnDBDefault><" + 
	"columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</" + 
	"columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><" + 
	"columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</" + 
	"columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</" + "columnRequired><columnNotNull>Y</columnNotNull>" + 
	"<columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></" + 
	"Column><Column InternalName=\"2\" Priority=\"3\" ColumnNum=\"2\"><columnName>" + "userID</columnName><columnUIName>User</columnUIName><columnType>" + 
	"Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</" + 
	"columnLengthSet><columnDefault></columnDefault><columnDBDefault></" + 
	"columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique>" + 
	"<columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat>" + 
	"<columnPK>N</columnPK><columnPermanent>N</columnPermanent><" + 
	"columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>Y</columnRequired>" + 
	"<columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName><" + 
	"foreignKey><columnFKName>FK_BugsSummary_Users</" + 
	"columnFKName><columnFKTable>testing.Business.UsersTable, " + 
	"App_Code</columnFKTable><columnFKOwner>dbo</columnFKOwner><" + 
	"columnFKColumn>UserID</columnFKColumn><columnFKColumnDisplay>LastName" + 
	"</columnFKColumnDisplay><foreignKeyType>Explicit</foreignKeyType>" + 
	"</foreignKey></Column><Column InternalName=\"3\" Priority=\"4\" ColumnNum=\"" + 
	"3\"><columnName>PriorityID</columnName><columnUIName>Priority</" + 
	"columnUIName><columnType>Number</columnType><columnDBType>int</" + 
	"columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></" + 
	"columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</" + 
	"columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</" + 
	"columnFunction><columnDBFormat></columnDBFormat><columnPK>N</" + 
	"columnPK><columnPermanent>N</columnPermanent><columnComputed>N</" + 
	"columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>Y</columnRequired>" + 
	"<columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName>" + 
	"<foreignKey><columnFKName>FK_BugsSummary_PriorityLevel</" + 
	"columnFKName><columnFKTable>testing.Business.PriorityLevelTable, " + 
	"App_Code</columnFKTable><columnFKOwner>dbo</columnFKOwner><" + 
	"columnFKColumn>PriorityID</columnFKColumn><" + 
	"columnFKColumnDisplay>PriorityLevel</columnFKColumnDisplay><" + 
	"foreignKeyType>Explicit</foreignKeyType></foreignKey></Column>" + 
	"<Column InternalName=\"4\" Priority=\"5\" ColumnNum=\"4\"><columnName>StatusID" + 
	"</columnName><columnUIName>Status</columnUIName><" + 
	"columnType>Number</columnType><columnDBType>int</columnDBType><" + 
	"columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><" + 
	"columnDBDefault></columnDBDefault><columnIndex>N</columnIndex>" + 
	"<columnUnique>N</columnUnique><columnFunction>notrim</columnFunction>" + 
	"<columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</" + 
	"columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</" + 
	"columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</" + 
	"columnRequired><columnNotNull>Y</columnNotNull>" + 
	"<columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName>" + 
	"<foreignKey><columnFKName>FK_BugsSummary_BugsSummary_Status</" + 
	"columnFKName><columnFKTable>testing.Business.StatusTable, " + 
	"App_Code</columnFKTable><columnFKOwner>dbo</columnFKOwner><" + 
	"columnFKColumn>StatusID</columnFKColumn><columnFKColumnDisplay>Status</" + 
	"columnFKColumnDisplay><foreignKeyType>Explicit</foreignKeyType>" + 
	"</foreignKey></Column><Column InternalName=\"5\" Priority=\"6\" ColumnNum=\"" + 
	"5\"><columnName>Assigned</columnName><columnUIName>Assigned</" + 
	"columnUIName><columnType>Number</columnType><columnDBType>int</" + 
	"columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></" + 
	"columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</" + 
	"columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</" + 
	"columnFunction><columnDBFormat></columnDBFormat><columnPK>N</" + 
	"columnPK><columnPermanent>N</columnPermanent><columnComputed>N</" + 
	"columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>N</columnRequired>" + 
	"<columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName><" + 
	"foreignKey><columnFKName>FK_BugsSummary_Users_Assigned</" + 
	"columnFKName><columnFKTable>testing.Business.UsersTable, " + 
	"App_Code</columnFKTable><columnFKOwner>dbo</columnFKOwner><" + 
	"columnFKColumn>UserID</columnFKColumn><columnFKColumnDisplay>LastName</" + 
	"columnFKColumnDisplay><foreignKeyType>Explicit</foreignKeyType>" + 
	"</foreignKey></Column><Column InternalName=\"6\" Priority=\"7\" ColumnNum=\"" + 
	"6\"><columnName>FixedBy</columnName><columnUIName>Fixed By</" + 
	"columnUIName><columnType>Number</columnType><columnDBType>int</" + 
	"columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></" + 
	"columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</" + 
	"columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</" + 
	"columnFunction><columnDBFormat></columnDBFormat><columnPK>N</" + 
	"columnPK><columnPermanent>N</columnPermanent><columnComputed>N</" + 
	"columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>N</columnRequired>" + 
	"<columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName><" + 
	"foreignKey><columnFKName>FK_BugsSummary_BugsSummary_Fixed</columnFKName>" + 
	"<columnFKTable>testing.Business.UsersTable, App_Code</columnFKTable>" + 
	"<columnFKOwner>dbo</columnFKOwner><columnFKColumn>UserID</" + 
	"columnFKColumn><columnFKColumnDisplay>LastName</columnFKColumnDisplay>" + 
	"<foreignKeyType>Explicit</foreignKeyType></foreignKey></Column>" + 
	"<Column InternalName=\"7\" Priority=\"8\" ColumnNum=\"7\"><columnName>" + 
	"Description</columnName><columnUIName>Description</columnUIName>" + 
	"<columnType>String</columnType><columnDBType>nvarchar</" + 
	"columnDBType><columnLengthSet>450</columnLengthSet><columnDefault></" + 
	"columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</" + 
	"columnIndex><columnUnique>N</columnUnique><columnFunction></" + "columnFunction><columnDBFormat></columnDBFormat><" + 
	"columnPK>N</columnPK><columnPermanent>N</columnPermanent>" + 
	"<columnComputed>N</columnComputed><columnIdentity>N</columnIdentity>" + 
	"<columnReadOnly>N</columnReadOnly><columnRequired>N</columnRequired>" + 
	"<columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%" + 
	"</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"8\" Priority=\"9\" ColumnNum=\"8\"><columnName>" + 
	"Environment</columnName><columnUIName>Environment</columnUIName><" + 
	"columnType>String</columnType><columnDBType>nvarchar</columnDBType>" + 
	"<columnLengthSet>450</columnLengthSet><columnDefault></columnDefault>" + 
	"<columnDBDefault></columnDBDefault><columnIndex>N</columnIndex>" + 
	"<columnUnique>N</columnUnique><columnFunction></columnFunction>" + 
	"<columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N" + 
	"</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</" + 
	"columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>N</" + 
	"columnRequired><columnNotNull>N</columnNotNull>" + 
	"<columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></" + 
	"Column><Column InternalName=\"9\" Priority=\"10\" ColumnNum=\"9\"><columnName>" + 
	"StepsToReproduce</columnName><columnUIName>Steps To Reproduce</" + 
	"columnUIName><columnType>String</columnType><columnDBType>nvarchar</" + 
	"columnDBType><columnLengthSet>450</columnLengthSet><columnDefault></" + 
	"columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</" + 
	"columnIndex><columnUnique>N</columnUnique><columnFunction></" + 
	"columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK>" + 
	"<columnPermanent>N</columnPermanent><columnComputed>N</" + 
	"columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>N</columnRequired><columnNotNull>N</" + 
	"columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</" + 
	"columnVisibleWidth><columnTableAliasName></columnTableAliasName></" + 
	"Column><Column InternalName=\"10\" Priority=\"11\" ColumnNum=\"10\"><" + 
	"columnName>Note</columnName><columnUIName>Note</columnUIName>" + 
	"<columnType>Very Large String</columnType><columnDBType>ntext</" + 
	"columnDBType><columnLengthSet>1073741823</columnLengthSet><columnDefault></" + 
	"columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</" + 
	"columnIndex><columnUnique>N</columnUnique><columnFunction></" + 
	"columnFunction><columnDBFormat></columnDBFormat><columnPK>N</" + 
	"columnPK><columnPermanent>N</columnPermanent><columnComputed>N</" + 
	"columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>N</columnRequired>" + 
	"<columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</" + 
	"columnVisibleWidth><columnTableAliasName></columnTableAliasName></" + 
	"Column><Column InternalName=\"11\" Priority=\"12\" ColumnNum=\"11\"><" + 
	"columnName>ImageAttachment</columnName><columnUIName>Image " + 
	"Attachment</columnUIName><columnType>Image</columnType><" + 
	"columnDBType>image</columnDBType><columnLengthSet>2147483647" + 
	"</columnLengthSet><columnDefault></columnDefault><columnDBDefault></" + 
	"columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</" + 
	"columnUnique><columnFunction></columnFunction>" + 
	"<columnDBFormat></columnDBFormat><columnPK>N</columnPK>" + 
	"<columnPermanent>N</columnPermanent><columnComputed>N</" + 
	"columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</" + 
	"columnReadOnly><columnRequired>N</columnRequired><" + 
	"columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</" + 
	"columnVisibleWidth><columnTableAliasName></columnTableAliasName></" + 
	"Column></ColumnDefinition><TableName>BugsSummary</TableName><Version>" + 
	"</Version><Owner>dbo</Owner><TableCodeName>BugsSummary</" + 
	"TableCodeName><TableAliasName>BugsSummary_</TableAliasName>" + 
	"<ConnectionName>Databasebuglog1</ConnectionName><" + 
	"canCreateRecords Source=\"Database\">Y</canCreateRecords><" + 
	"canEditRecords Source=\"Database\">Y</canEditRecords><" + 
	"canDeleteRecords Source=\"Database\">Y</canDeleteRecords><" + 
	"canViewRecords Source=\"Database\">Y</canViewRecords><" + 
	"ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod>" + 
	"<AppShortName>testing</AppShortName>"+
	"<TableStoredProcPrefix>ptestingBugsSummary</TableStoredProcPrefix>"+
	"</XMLDefinition>";
	}
}
