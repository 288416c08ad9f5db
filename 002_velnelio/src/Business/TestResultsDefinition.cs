/*
 * Holds a fixed XML description of the TestResults table, covering its two columns, the key and
 * identity flags, the create, edit, delete and view permissions, the concurrency setting and the
 * stored procedure prefix, and hands it out unchanged through one static accessor. Nothing here
 * parses or checks the XML, so any edit to the text reaches its consumers as written. A malformed
 * edit will surface only where the string is read.
 */
using System;
using System.Data.Common;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.Business
{
/// <summary>
/// Every member declared here is static, so an instance of this class carries no data of its own.
/// </summary>
public class TestResultsDefinition
{
    /// <summary>
    /// Takes no arguments and reads no runtime state, so every caller gets the same result whenever
    /// it is called.
    /// </summary>
    public static string GetXMLString()
    {
        // The field is private and assigned only at its declaration, so each call returns that
        // same string reference.
        return _DefinitionString;
    }

    /// <summary>
    /// Describes TestResults. TestResultID is an int identity primary key, read-only and not null.
    /// TestResult is a varchar of length 25 that may be null. Concurrency uses BinaryChecksum on
    /// connection DatabaseVELNELIO1. Names here must match the database objects they describe.
    /// </summary>
    private static string _DefinitionString = "<XMLDefinition Generator=\"Iron Speed Designer\" Version=\"5.2\" Type=\"GENERIC\"><ColumnDefinition><Column InternalName=\"0\" Priority=\"1\" ColumnNum=\"0\"><columnName>TestResultID</columnName><columnUIName>Test Result</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnLengthSet>10.0</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>Y</columnIndex><columnUnique>Y</columnUnique><columnFunction>notrim</columnFunction><columnDBFormat></columnDBFormat><columnPK>Y</columnPK><columnPermanent>N</columnPermanent><columnComputed>Y</columnComputed><columnIdentity>Y</columnIdentity><columnReadOnly>Y</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>Y</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column><Column InternalName=\"1\" Priority=\"2\" ColumnNum=\"1\"><columnName>TestResult</columnName><columnUIName>Test Result</columnUIName><columnType>String</columnType><columnDBType>varchar</columnDBType><columnLengthSet>25</columnLengthSet><columnDefault></columnDefault><columnDBDefault></columnDBDefault><columnIndex>N</columnIndex><columnUnique>N</columnUnique><columnFunction></columnFunction><columnDBFormat></columnDBFormat><columnPK>N</columnPK><columnPermanent>N</columnPermanent><columnComputed>N</columnComputed><columnIdentity>N</columnIdentity><columnReadOnly>N</columnReadOnly><columnRequired>N</columnRequired><columnNotNull>N</columnNotNull><columnVisibleWidth>%ISD_DEFAULT%</columnVisibleWidth><columnTableAliasName></columnTableAliasName></Column></ColumnDefinition><TableName>TestResults</TableName><Version></Version><Owner>dbo</Owner><TableCodeName>TestResults</TableCodeName><TableAliasName>TestResults_</TableAliasName><ConnectionName>DatabaseVELNELIO1</ConnectionName><canCreateRecords Source=\"Database\">Y</canCreateRecords><canEditRecords Source=\"Database\">Y</canEditRecords><canDeleteRecords Source=\"Database\">Y</canDeleteRecords><canViewRecords Source=\"Database\">Y</canViewRecords><ConcurrencyMethod>BinaryChecksum</ConcurrencyMethod><AppShortName>velnelio</AppShortName><TableStoredProcPrefix>pvelnelioTestResults</TableStoredProcPrefix></XMLDefinition>";
}

}
