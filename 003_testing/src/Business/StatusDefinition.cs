/*
 * Holds one fixed XML string that describes the Status table and hands it out through a static
 * getter. The string lists two columns: StatusID is an int primary key that is indexed, unique and
 * required, and Status is a required varchar of length 25. It also names the table owner and
 * connection, and says records can be created, edited, deleted and viewed. It sets BinaryChecksum
 * as the concurrency method and gives the stored-procedure prefix. The class keeps no state of its
 * own.
 */
using System;
using System.ComponentModel;

namespace testing.Business
{
	public class StatusDefinition
	{
		/// <summary>
		/// Returns the same shared static string on every call, so callers see one definition.
		/// </summary>
		public static string GetXMLString()
		{
			return _DefinitionString;
		}
		private static string _DefinitionString = "<XMLDefinition Generator=\"Iron Speed Designer\" Version=\"5.2\" Type=\"GENERIC\"><ColumnDefinition><Column InternalName=\"0\" Priority=\"1\" ColumnNum=\"0\"><columnName>StatusID</columnName><columnUIName>Status</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"1\" Priority=\"2\" ColumnNum=\"1\"><columnName>Status</columnName><columnUIName>Status</columnUIName><columnType>String</columnType><columnDBType>varchar</columnDBType><columnLengthSet>25</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column></ColumnDefinition><TableName>Status</TableName><Version></Version><Owner>dbo</Owner><TableCodeName>Status</TableCodeName><TableAliasName>Status_</TableAliasName><ConnectionName>Databasebuglog1</ConnectionName><canCreateRecords Source=\"Database\">Y</canCreateRecords><canEditRecords Source=\"Database\">Y</canEditRecords><canDeleteRecords Source=\"Database\">Y</canDeleteRecords><canViewRecords Source=\"Database\">Y</canViewRecords><ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod><AppShortName>testing</AppShortName><TableStoredProcPrefix>ptestingStatus</TableStoredProcPrefix></XMLDefinition>";
		public StatusDefinition()
		{
		}
	}
}
