/*
 * Stores a fixed XML description of the Roles table in the dbo schema and returns it unchanged on
 * request. The XML declares three columns: an integer identity key RoleID, a varchar role name of
 * length 25, and a required integer UserID that links to a users table and displays LastName. It
 * also gives the connection name, the create/edit/delete/view permissions, binary checksum
 * concurrency, and role-table markers. Nothing here parses or edits the text; callers read it
 * through GetXMLString.
 */
namespace testing.Business
{
using System;
using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;

/// <summary>
/// A holder with no instance state; its whole contents are one static definition string and its
/// accessor.
/// </summary>
public class RolesDefinition {
	/// <summary>
	/// Returns the same static string reference on every call. Because .NET strings are immutable,
	/// a caller cannot change the stored definition through the returned value.
	/// </summary>
	public static string GetXMLString()
	{
		return _DefinitionString;
	}
	/// <summary>
	/// RoleID is flagged as a primary key that is computed, an identity, read-only and unique.
	/// UserID is required and not null, with an explicit FK_Roles_Users key to UserID. The closing
	/// IsRoleTable, RoleRoleID and RoleUserID elements name Role as the role value and UserID as
	/// the user link.
	/// </summary>
	private static string _DefinitionString = "<XMLDefinition Generator=\"Iron Speed Designer\" Version=\"5.2\" Type=\"USER\"><ColumnDefinition><Column InternalName=\"0\" Priority=\"1\" ColumnNum=\"0\"><columnName>RoleID</columnName><columnUIName>Role</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</columnPermanent><columnComputed>Y</columnComputed><columnIdentity>Y</columnIdentity><columnReadOnly>Y</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"1\" Priority=\"2\" ColumnNum=\"1\"><columnName>Role</columnName><columnUIName>Role</columnUIName><columnType>String</columnType><columnDBType>varchar</columnDBType><columnLengthSet>25</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"2\" Priority=\"3\" ColumnNum=\"2\"><columnName>UserID</columnName><columnUIName>User</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName><foreignKey><columnFKName>FK_Roles_Users</columnFKName><columnFKTable>testing.Business.UsersTable, App_Code</columnFKTable><columnFKOwner>dbo</columnFKOwner><columnFKColumn>UserID</columnFKColumn><columnFKColumnDisplay>LastName</columnFKColumnDisplay><foreignKeyType>Explicit</foreignKeyType></foreignKey></Column></ColumnDefinition><TableName>Roles</TableName><Version></Version><Owner>dbo</Owner><TableCodeName>Roles</TableCodeName><TableAliasName>Roles_</TableAliasName><ConnectionName>Databasebuglog1</ConnectionName><canCreateRecords Source=\"Database\">Y</canCreateRecords><canEditRecords Source=\"Database\">Y</canEditRecords><canDeleteRecords Source=\"Database\">Y</canDeleteRecords><canViewRecords Source=\"Database\">Y</canViewRecords><ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod><AppShortName>testing</AppShortName><TableStoredProcPrefix>ptestingRoles</TableStoredProcPrefix><IsRoleTable>Y</IsRoleTable><RoleRoleID>Role</RoleRoleID><RoleUserID>UserID</RoleUserID></XMLDefinition>";
}
}
