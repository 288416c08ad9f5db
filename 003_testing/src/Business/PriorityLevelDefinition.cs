/*
 * Holds a fixed XML description of the PriorityLevel table and its columns, returned through one
 * static accessor. The class keeps no state beyond that constant string, so no call order matters.
 */
using System;
using System.Data.Common;
using testing.Data;

namespace testing.Business
{
  /// <summary>
  /// All members are static, so callers never need an instance, and nothing in this class parses or
  /// checks the XML.
  /// </summary>
  public class PriorityLevelDefinition
  {
    // Xml Definition String in the PriorityLevel Table.
    public static string GetXMLString(){
      // Returns the same string on every call; since .NET strings are immutable, callers cannot
      // alter the stored definition.
      return _DefinitionString;
    }
    /// <summary>
    /// Describes two columns: PriorityID, an int identity primary key that is computed, read-only,
    /// unique and not null; and PriorityLevel, a required, not-null varchar of length 25. It also
    /// gives owner dbo, connection Databasebuglog1, BinaryChecksum concurrency, create, edit,
    /// delete and view rights, and the stored-procedure prefix ptestingPriorityLevel.
    /// </summary>
    private static string _DefinitionString =
    "<XMLDefinition Generator=\"Iron Speed Designer\" Version=\"5.2\" Type=\"GENERIC\"><ColumnDefinition><Column InternalName=\"0\" Priority=\"1\" ColumnNum=\"0\"><columnName>PriorityID</columnName><columnUIName>Priority</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</columnPermanent><columnComputed>Y</columnComputed><columnIdentity>Y</columnIdentity><columnReadOnly>Y</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"1\" Priority=\"2\" ColumnNum=\"1\"><columnName>PriorityLevel</columnName><columnUIName>Priority Level</columnUIName><columnType>String</columnType><columnDBType>varchar</columnDBType><columnLengthSet>25</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>Y</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column></ColumnDefinition><TableName>PriorityLevel</TableName><Version></Version><Owner>dbo</Owner><TableCodeName>PriorityLevel</TableCodeName><TableAliasName>PriorityLevel_</TableAliasName><ConnectionName>Databasebuglog1</ConnectionName><canCreateRecords Source=\"Database\">Y</canCreateRecords><canEditRecords Source=\"Database\">Y</canEditRecords><canDeleteRecords Source=\"Database\">Y</canDeleteRecords><canViewRecords Source=\"Database\">Y</canViewRecords><ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod><AppShortName>testing</AppShortName><TableStoredProcPrefix>ptestingPriorityLevel</TableStoredProcPrefix></XMLDefinition>";
    }
}
