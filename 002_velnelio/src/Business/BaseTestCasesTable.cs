/*
 * Sets up the TestCases table and exposes a static query and edit API over it. The constructor
 * runs Initialize, which builds the table definition from an XML string, takes the connection name
 * from it and attaches a TestCasesSqlTable adapter on that connection. Column properties read
 * fixed positions of the definition's column list. The static methods all forward to the single
 * TestCasesTable.Instance, turning a raw where string into a SqlFilter or treating a blank one as
 * no filter.
 */
namespace velnelio.Business
{
	

#region Using Statements

using System;
using System.Collections;
using System.Data;
using BaseClasses;
using BaseClasses.Data;

#endregion

	
/// <summary>
/// The generated superclass for the <see cref="TestCasesTable"></see> class.
/// </summary>
/// <remarks>
/// This class is not intended to be instantiated directly.  To obtain an instance of this class, use the methods of the <see cref="TestCasesTable"></see> class.
/// </remarks>
/// <seealso cref="TestCasesTable"></seealso>
[Serializable()]
public class BaseTestCasesTable : PrimaryKeyTable
{
	
	/// <summary>
	/// Field initializers run before any constructor body, the base constructor included, so this
	/// string is already set when the constructor calls the virtual Initialize.
	/// </summary>
	private readonly string TableDefinitionString = TestCasesDefinition.GetXMLString();

#region Constructors


	protected BaseTestCasesTable()
	{
		// Initialize is virtual and is called here, so an override runs before the body of any
		// derived constructor.
		Initialize();
	}

	
	
	/// <summary>
	/// Initialize is called from the constructors of the datatable.
	/// </summary>
	/// <remarks>
	/// Override this method to customize the datatable instance.
	/// </remarks>
	protected virtual void Initialize()
	{
		        
        // The XML definition only fills the fresh TableDefinition created on the next line; that
        // object must exist before InitializeTableDefinition is called.
        XmlTableDefinition tdef = new XmlTableDefinition(TableDefinitionString);
        TableDefinition = new TableDefinition();
        // CreateQualifiedName joins assembly and type into "velnelio.Business.TestCasesTable,
        // App_Code", so the class name is resolved against the App_Code assembly.
        TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.TestCasesTable");
        tdef.InitializeTableDefinition(TableDefinition);

		// The connection name comes from the definition and is then copied onto the adapter, so
		// table and adapter use the same connection.
		ConnectionName = tdef.GetConnectionName();
		RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.TestCasesRecord");
		
        ApplicationName = "App_Code";
		// The adapter must be created and configured before its AdapterMetaData is copied into the
		// table definition on the last line.
		DataAdapter = new velnelio.Data.TestCasesSqlTable();
		((velnelio.Data.TestCasesSqlTable)DataAdapter).ConnectionName = this.ConnectionName;
        ((velnelio.Data.TestCasesSqlTable)DataAdapter).ApplicationName = this.ApplicationName;
        this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
	}
	
#endregion
#region Public Properties

	/// <summary>
	/// Each column accessor reads a fixed index, 0 to 8, so the column order in the definition
	/// string must match these positions. A reordering makes the cast throw InvalidCastException or
	/// silently return a different column of the same type.
	/// </summary>
	public BaseClasses.Data.NumberColumn TestCaseIDColumn
	{
		get { return (BaseClasses.Data.NumberColumn)TableDefinition.ColumnList[0]; }
	}

	/// <summary>
	/// Static twin of the instance accessor, reading the column from the singleton so callers need
	/// no table instance.
	/// </summary>
	public static BaseClasses.Data.NumberColumn TestCaseID
	{
		get { return TestCasesTable.Instance.TestCaseIDColumn; }
	}

	public BaseClasses.Data.NumberColumn taskIDColumn
	{
		get { return (BaseClasses.Data.NumberColumn)TableDefinition.ColumnList[1]; }
	}

	public static BaseClasses.Data.NumberColumn taskID
	{
		get { return TestCasesTable.Instance.taskIDColumn; }
	}

	public BaseClasses.Data.StringColumn TestCaseNameColumn
	{
		get { return (BaseClasses.Data.StringColumn)TableDefinition.ColumnList[2]; }
	}

	public static BaseClasses.Data.StringColumn TestCaseName
	{
		get { return TestCasesTable.Instance.TestCaseNameColumn; }
	}

	public BaseClasses.Data.StringColumn RequirementsColumn
	{
		get { return (BaseClasses.Data.StringColumn)TableDefinition.ColumnList[3]; }
	}

	public static BaseClasses.Data.StringColumn Requirements
	{
		get { return TestCasesTable.Instance.RequirementsColumn; }
	}

	public BaseClasses.Data.StringColumn PrerequisiteColumn
	{
		get { return (BaseClasses.Data.StringColumn)TableDefinition.ColumnList[4]; }
	}

	public static BaseClasses.Data.StringColumn Prerequisite
	{
		get { return TestCasesTable.Instance.PrerequisiteColumn; }
	}

	public BaseClasses.Data.ClobColumn ReprStepsColumn
	{
		get { return (BaseClasses.Data.ClobColumn)TableDefinition.ColumnList[5]; }
	}

	public static BaseClasses.Data.ClobColumn ReprSteps
	{
		get { return TestCasesTable.Instance.ReprStepsColumn; }
	}

	public BaseClasses.Data.StringColumn ExpectedResultColumn
	{
		get { return (BaseClasses.Data.StringColumn)TableDefinition.ColumnList[6]; }
	}

	public static BaseClasses.Data.StringColumn ExpectedResult
	{
		get { return TestCasesTable.Instance.ExpectedResultColumn; }
	}

	public BaseClasses.Data.NumberColumn TestResultColumn
	{
		get { return (BaseClasses.Data.NumberColumn)TableDefinition.ColumnList[7]; }
	}

	public static BaseClasses.Data.NumberColumn TestResult
	{
		get { return TestCasesTable.Instance.TestResultColumn; }
	}

	public BaseClasses.Data.NumberColumn UserId0Column
	{
		get { return (BaseClasses.Data.NumberColumn)TableDefinition.ColumnList[8]; }
	}

	public static BaseClasses.Data.NumberColumn UserId0
	{
		get { return TestCasesTable.Instance.UserId0Column; }
	}

#endregion

#region Public Static Methods

    /// <summary>
    /// Returns matches from the first page, capped at MAX_BATCH_SIZE rows; it is not an unbounded
    /// fetch.
    /// </summary>
    public static TestCasesRecord[] GetRecords(string where)
	{
		return GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
	}

    public static TestCasesRecord[] GetRecords(string where, OrderBy orderBy)
	{
		return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
	}

    /// <summary>
    /// A null, empty or whitespace-only where leaves joinFilter null, so the query runs with no
    /// filter and returns every row within the requested page.
    /// </summary>
    public static TestCasesRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
	{
        BaseFilter joinFilter = null;
		if (where != null && where.Trim() != "") {
			joinFilter = new SqlFilter(where);
		}
	
		ArrayList recList = TestCasesTable.Instance.GetRecordList(joinFilter, orderBy, pageIndex, pageSize);
		// Type.GetType with no assembly part searches only the calling assembly and mscorlib, so
		// TestCasesRecord must live in this assembly for the array cast to work.
		return (TestCasesRecord[])recList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord"));
	}

	/// <summary>
	/// Unlike Export(WhereClause), this overload calls GetFilter on where directly, so where must
	/// not be null.
	/// </summary>
	public static TestCasesRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
	{
		ArrayList recList = TestCasesTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
		return (TestCasesRecord[])recList.ToArray(Type.GetType("velnelio.Business.TestCasesRecord"));
	}

    /// <summary>
    /// A blank where counts all rows; no ordering is passed because ordering does not change a
    /// count.
    /// </summary>
    public static int GetRecordCount(string where)
	{
        BaseFilter joinFilter = null;
		if (where != null && where.Trim() != "") {
			joinFilter = new SqlFilter(where);
		}
	
		return (int)TestCasesTable.Instance.GetRecordListCount(joinFilter, null);
	}
	
	public static int GetRecordCount(WhereClause where)
	{
		return (int)TestCasesTable.Instance.GetRecordListCount(where.GetFilter(), null);
	}

    public static TestCasesRecord GetRecord(string where)
	{
        OrderBy orderBy = null;
		return GetRecord(where, orderBy);
	}

    /// <summary>
    /// Fetches only the first page at MIN_BATCH_SIZE and keeps its first element. Returns null when
    /// nothing matches, and an OrderBy decides which row comes first when several match.
    /// </summary>
    public static TestCasesRecord GetRecord(string where, OrderBy orderBy)
	{
        BaseFilter joinFilter = null;
		if (where != null && where.Trim() != "") {
			joinFilter = new SqlFilter(where);
		}
	
		ArrayList recList = TestCasesTable.Instance.GetRecordList(joinFilter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
		TestCasesRecord rec = null;
		if (recList.Count > 0) {
			rec = (TestCasesRecord)recList[0];
		}
	
		return rec;
	}

	/// <summary>
	/// Reads the distinct or plain values of one column, using maxItems as the page size of the
	/// first page, so at most maxItems values come back.
	/// </summary>
	public static string[] GetValues(BaseColumn col, WhereClause where
		, OrderBy orderBy, int maxItems)
	{
		
		SqlBuilderColumnSelection sel = new SqlBuilderColumnSelection(false, true);
		sel.AddColumn(col);

		return TestCasesTable.Instance.GetColumnValues(sel, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
	}
	
	public static DataTable GetDataTable(string where)
	{
		TestCasesRecord[] recordList = GetRecords(where);
		return TestCasesTable.Instance.CreateDataTable(recordList, null);
	}

	public static DataTable GetDataTable(string where, OrderBy orderBy)
	{
		TestCasesRecord[] recordList = GetRecords(where, orderBy);
		return TestCasesTable.Instance.CreateDataTable(recordList, null);
	}

	public static DataTable GetDataTable(string where, OrderBy orderBy
		, int pageIndex, int pageSize)
	{
		TestCasesRecord[] recordList = GetRecords(where, orderBy, pageIndex, pageSize);
		return TestCasesTable.Instance.CreateDataTable(recordList, null);
	}

	/// <summary>
	/// A blank where returns without deleting anything, so an empty filter never reaches
	/// DeleteRecordList.
	/// </summary>
	public static void DeleteRecords(string where)
	{
		if (where == null || where.Trim() == "") {
			return;
		}
	
		SqlFilter whereFilter = new SqlFilter(where);
		TestCasesTable.Instance.DeleteRecordList(whereFilter);
	}
	
	/// <summary>
	/// A blank where passes a null filter, so the export covers the whole table.
	/// </summary>
	public static string Export(string where)
	{
		BaseFilter whereFilter = null;
		if (where != null && where.Trim() != "") {
			whereFilter = new SqlFilter(where);
		}
	
		return TestCasesTable.Instance.ExportRecordData(whereFilter);
	}
	
	public static string Export(WhereClause where)
	{
		BaseFilter whereFilter = null;
		// A null WhereClause is accepted here and also means export everything.
		if (where != null) {
			whereFilter = where.GetFilter();
		}
		return TestCasesTable.Instance.ExportRecordData(whereFilter);
	}
	
	/// <summary>
	/// Sums col over the rows selected by filter and paging and returns the result as a string;
	/// GetCount does the same with a COUNT operation.
	/// </summary>
	public static string GetSum(BaseColumn col, WhereClause where
		, OrderBy orderBy, int pageIndex, int pageSize)
	{

		SqlBuilderColumnSelection sel = new SqlBuilderColumnSelection(false, false);
		sel.AddColumn(col, SqlBuilderColumnOperation.OperationType.SUM);
		return TestCasesTable.Instance.GetColumnStatistics(sel, where.GetFilter()
			, orderBy, pageIndex, pageSize);
	}
	
	public static string GetCount(BaseColumn col, WhereClause where
		, OrderBy orderBy, int pageIndex, int pageSize)
	{

		SqlBuilderColumnSelection sel = new SqlBuilderColumnSelection(false, false);
		sel.AddColumn(col, SqlBuilderColumnOperation.OperationType.COUNT);
		return TestCasesTable.Instance.GetColumnStatistics(sel, where.GetFilter()
			, orderBy, pageIndex, pageSize);
	}

	public static BaseColumn[] GetColumns()
	{
		return TestCasesTable.Instance.TableDefinition.Columns;
	}

	public static ColumnList GetColumnList()
	{
		return TestCasesTable.Instance.TableDefinition.ColumnList;
	}

	public static IRecord CreateNewRecord()
	{
		return TestCasesTable.Instance.CreateRecord();
	}

	public static IRecord CreateNewRecord(string tempId)
	{
		return TestCasesTable.Instance.CreateRecord(tempId);
	}

	/// <summary>
	/// An unknown column name counts as read-only, so callers never try to write to a column that
	/// does not exist.
	/// </summary>
	public static bool isReadOnlyColumn(string columnName)
	{
		BaseColumn colData = GetColumn(columnName); if (colData == null) return true; else return colData.IsValuesReadOnly;
	}
	
	/// <summary>
	/// Looks the column up by unique name and returns null when no column has that name.
	/// </summary>
	public static BaseColumn GetColumn(string uniqueColumnName)
	{
		BaseColumn result =  TestCasesTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
		if(result != null)
		{
			return result;
		}
		
		return null;
	}
	
	/// <summary>
	/// The bMutable flag is passed straight to GetRecordData; the string and KeyValue overloads
	/// differ only in how the key is given.
	/// </summary>
	public static TestCasesRecord GetRecord(string id, bool bMutable)
	{
		return (TestCasesRecord)TestCasesTable.Instance.GetRecordData(id, bMutable);
	}
	
	public static TestCasesRecord GetRecord(KeyValue id, bool bMutable)
	{
		return (TestCasesRecord)TestCasesTable.Instance.GetRecordData(id, bMutable);
	}

	
	/// <summary>
	/// TestCaseID, column 0, has no parameter. Every other value is passed as a string, numeric
	/// columns included, and the new key is read back with GetID only after Create has run.
	/// </summary>
	public KeyValue NewRecord(
		string taskIDValue, string TestCaseNameValue, string RequirementsValue, string PrerequisiteValue, string ReprStepsValue, string ExpectedResultValue, string TestResultValue, string UserId0Value)
	{
		IPrimaryKeyRecord rec = (IPrimaryKeyRecord)this.CreateRecord();

		rec.SetString(taskIDValue, taskIDColumn);
		rec.SetString(TestCaseNameValue, TestCaseNameColumn);
		rec.SetString(RequirementsValue, RequirementsColumn);
		rec.SetString(PrerequisiteValue, PrerequisiteColumn);
		rec.SetString(ReprStepsValue, ReprStepsColumn);
		rec.SetString(ExpectedResultValue, ExpectedResultColumn);
		rec.SetString(TestResultValue, TestResultColumn);
		rec.SetString(UserId0Value, UserId0Column);

		rec.Create();
		return rec.GetID();
	}
	
	public static void DeleteRecord(KeyValue kv)
	{
		TestCasesTable.Instance.DeleteOneRecord(kv);
	}
	
	/// <summary>
	/// Any exception from the immutable lookup, whatever its cause, makes the result false.
	/// </summary>
	public static bool DoesRecordExist(KeyValue kv)
	{
		bool result;
		try
		{
			GetRecord(kv, false);
			result = true;
		}
		catch(Exception)
		{
			result = false;
		}
		return result;
	}
	
	/// <summary>
	/// Returns null when the definition has no primary key, so callers must check before iterating.
	/// </summary>
	public static BaseClasses.Data.ColumnList GetPrimaryKeyColumns()
	{
		if(TestCasesTable.Instance.TableDefinition.PrimaryKey != null)
		{
			return ((BaseClasses.Data.BaseKey)TestCasesTable.Instance.TableDefinition.PrimaryKey).Columns;
		}
		
		return null;
	}

	/// <summary>
	/// Builds a KeyValue from either an array or a single value. For a composite key with key = {5,
	/// 7}, the first key column gets "5" and the second "7". A single value such as 42 goes through
	/// ParseValue("42"). With no primary key defined the result is null.
	/// </summary>
	public static KeyValue GetKeyValue (object key)
	{
		KeyValue pk = null;
		if (TestCasesTable.Instance.TableDefinition.PrimaryKey != null) {
			bool isCompositeKey = false;
			isCompositeKey = ((BaseClasses.Data.BaseKey)TestCasesTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
			// An array is split per column only for a composite key; otherwise even an array is
			// turned into one string by ToString.
			if (isCompositeKey && key.GetType().IsArray) {
				pk = new KeyValue();
				System.Array values = (System.Array)key;
				if (values != null) {
					BaseClasses.Data.ColumnList colList = ((BaseClasses.Data.BaseKey)TestCasesTable.Instance.TableDefinition.PrimaryKey).Columns;
					int pkIdx = 0;
					foreach (BaseColumn col in colList) {
						// Values are matched to key columns by position, so the array order must
						// follow the primary key's column order.
						string val = values.GetValue(pkIdx).ToString();
						// DataSet tables name key elements by UniqueName and other table types by
						// InternalName, so the KeyValue matches how that table type looks up its
						// columns.
						if(TestCasesTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.DataSet)
						{
							pk.AddElement(col.UniqueName, val);
						}
						else
						{
							pk.AddElement(col.InternalName, val);
						}
				
						pkIdx++;
					}
				}
			} else {
				pk = TestCasesTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
			}
		}

		return pk;
	}
	

#endregion

}
	
}
