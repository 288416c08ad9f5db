/*
 * Holds a fixed XML description of one database table and its five columns as a single static
 * string, with no fields, state or instance members, so the class is used only through
 * GetXMLString. The XML names table Task under owner dbo and gives each column its database type,
 * length, key, identity, required and not-null flags. TaskID is the int primary key, marked
 * identity, computed and read-only. StartedDate and UserID are required, while TaskDscription
 * (nvarchar, length 450) and ExpectedEndDate are optional. UserID carries an explicit foreign key
 * FK_Task_UserID to UserID in the users table class, shown by UserName. The table-level elements
 * allow create, edit, delete and view, set the concurrency method to BinaryChecksum and give the
 * stored procedure prefix.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.EnterpriseServices;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;

using BaseClasses;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Web.UI.WebControls;

using System.Data.SqlClient;

using velnelio;
using velnelio.UI;
using velnelio.Business;
using velnelio.Data;
#endregion

namespace velnelio.Business
{
	/// <summary>
	/// The definition of the columns that are part of this Table
	/// </summary>
	public class TaskDefinition
	{
		
		/// <summary>
		/// Returns the same text on every call, taken from a verbatim string literal in which each
		/// doubled quote becomes one quote in the result, so the returned XML has normal attribute
		/// quoting. Nothing here parses or checks the text, so an edit must keep the markup
		/// well-formed by hand. The Column elements carry InternalName, Priority and ColumnNum
		/// attributes that run 0 to 4, 1 to 5 and 0 to 4 in document order. Adding, removing or
		/// reordering a column therefore means renumbering all three attributes to match. Column
		/// names are spelled as they stand, including TaskDscription, and must match the real table
		/// columns exactly.
		/// </summary>
		public static string GetXMLString()
		{
			// XMLDefinition
			return @"<XMLDefinition Generator=""Iron Speed Designer"" Version=""5.2"" Type=""GENERIC""><ColumnDefinition><Column InternalName=""0"" Priority=""1"" ColumnNum=""0""><columnName>TaskID</columnName><columnUIName>Task</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</columnPermanent><columnComputed>Y</columnComputed><columnIdentity>Y</columnIdentity><columnReadOnly>Y</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=""1"" Priority=""2"" ColumnNum=""1""><columnName>StartedDate</columnName><columnUIName>Started Date</columnUIName><columnType>Date</columnType><columnDBType>smalldatetime</columnDBType><columnLengthSet></columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=""2"" Priority=""3"" ColumnNum=""2""><columnName>TaskDscription</columnName><columnUIName>Task Dscription</columnUIName><columnType>String</columnType><columnDBType>nvarchar</columnDBType><columnLengthSet>450</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=""3"" Priority=""4"" ColumnNum=""3""><columnName>ExpectedEndDate</columnName><columnUIName>Expected End Date</columnUIName><columnType>Date</columnType><columnDBType>smalldatetime</columnDBType><columnLengthSet></columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=""4"" Priority=""5"" ColumnNum=""4""><columnName>UserID</columnName><columnUIName Source=""User"">User</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault Source=""User""></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed Source=""User"">N</columnComputed><columnIdentity Source=""User"">N</columnIdentity><columnReadOnly Source=""User"">N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName><foreignKey><columnFKName>FK_Task_UserID</columnFKName><columnFKTable>velnelio.Business.UsersTable, App_Code</columnFKTable><columnFKOwner>dbo</columnFKOwner><columnFKColumn>UserID</columnFKColumn><columnFKColumnDisplay>UserName</columnFKColumnDisplay><foreignKeyType>Explicit</foreignKeyType></foreignKey><columnCodeName></columnCodeName><InternalName>4</InternalName><columnTableClassName></columnTableClassName></Column></ColumnDefinition><TableName>Task</TableName><Version></Version><Owner>dbo</Owner><TableCodeName>Task</TableCodeName><TableAliasName>Task_</TableAliasName><ConnectionName>DatabaseVELNELIO1</ConnectionName><canCreateRecords Source=""Database"">Y</canCreateRecords><canEditRecords Source=""Database"">Y</canEditRecords><canDeleteRecords Source=""Database"">Y</canDeleteRecords><canViewRecords Source=""Database"">Y</canViewRecords><ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod><AppShortName>velnelio</AppShortName><TableStoredProcPrefix>pvelnelioTask</TableStoredProcPrefix></XMLDefinition>";
		}
	}
}
