/*
 * Stores the PriorityLevel table's schema as one constant XML string and returns it unchanged on
 * request. No parsing happens here; a table class turns the text into a table definition.
 */
namespace velnelio.Business
{
using System;
using BaseClasses.Data;

/// <summary>
/// Only static members, so the class is used through its type and never needs an instance.
/// </summary>
public class PriorityLevelDefinition
{
	/// <summary>
	/// Definition for the PriorityLevel table: an identity, read-only integer primary key and a
	/// required varchar(25) level name. It is read through connection DatabaseVELNELIO1 and uses
	/// binary checksum concurrency.
	/// </summary>
	private static string _DefinitionString = "<XMLDefinition Generator=\"Iron Speed Designer\" Version=\"5.2\" Type=\"GENERIC\"><ColumnDefinition><Column InternalName=\"0\" Priority=\"1\" ColumnNum=\"0\"><columnName>PriorityID</columnName><columnUIName>Priority</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</columnPermanent><columnComputed>Y</columnComputed><columnIdentity>Y</columnIdentity><columnReadOnly>Y</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"1\" Priority=\"2\" ColumnNum=\"1\"><columnName>PriorityLevel</columnName><columnUIName>Priority Level</columnUIName><columnType>String</columnType><columnDBType>varchar</columnDBType><columnLengthSet>25</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column></ColumnDefinition><TableName>PriorityLevel</TableName><Version></Version><Owner>dbo</Owner><TableCodeName>PriorityLevel</TableCodeName><TableAliasName>PriorityLevel_</TableAliasName><ConnectionName>DatabaseVELNELIO1</ConnectionName><canCreateRecords Source=\"Database\">Y</canCreateRecords><canEditRecords Source=\"Database\">Y</canEditRecords><canDeleteRecords Source=\"Database\">Y</canDeleteRecords><canViewRecords Source=\"Database\">Y</canViewRecords><ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod><AppShortName>velnelio</AppShortName><TableStoredProcPrefix>pvelnelioPriorityLevel</TableStoredProcPrefix></XMLDefinition>"	;
	
	/// <summary>
	/// Returns the stored text itself. Strings are immutable, so callers cannot change the
	/// definition through the value they receive, and every call yields the same string.
	/// </summary>
	public static string GetXMLString()
	{
		return _DefinitionString;
	}
	
}
}
