using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using BaseClasses;
using BaseClasses.Web.UI.WebControls;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using velnelio.Data;

namespace velnelio.Business
{
	
	/// <summary>
	/// The generated superclass for the <see cref="TestResultsTable"></see> class.
	/// Provides access to the schema information and record data of a database table or view named TestResults.
	/// </summary>
	/// <remarks>
	/// The connection details (name, location) of the database and the name of the underlying database table
	/// or view are stored in the project's configuration file.
	/// The schema information include the data type, size and default value of each table column.
	/// </remarks>
	/// <seealso cref="TestResultsTable"></seealso>
	[SerializableAttribute()]
	public class BaseTestResultsTable : PrimaryKeyTable
	{
	
#region Private Constant Fields

		// TableDefinition data, derived from TableDefinition.xml when this class was generated.
		// Loading this is much faster than loading information from the XML file.
		private readonly string TableDefinitionString = TestResultsDefinition.GetXMLString();
#endregion
	
#region Constructors
		/// <summary>
		/// Initializes with a default value.
		/// </summary>
		/// <remarks>
		/// Use the object's public fields instead. The fields of this class are populated with default values.
		/// </remarks>
		protected BaseTestResultsTable() 
		{
			// Initialize the object's TableDefinition
			Initialize();
		}

		/// <summary>
		/// Retrieve this object's metadata from the definition.
		/// </summary>
		protected virtual void Initialize()
		{
			// The embedded definition is parsed here, so startup never needs the XML definition
			// file.
			XmlTableDefinition tableDef = new XmlTableDefinition(this.TableDefinitionString);
			this.TableDefinition = new TableDefinition();
			this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.TestResultsTable");
			// TableClassName must be set before the definition is filled in, and the connection
			// and adapter steps below read the filled definition.
			tableDef.InitializeTableDefinition(this.TableDefinition);

			this.ConnectionName = tableDef.GetConnectionName();
			this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.TestResultsRecord");
			this.ApplicationName = "App_Code";
			// The adapter is built after ConnectionName and ApplicationName are set so it can copy
			// both values.
			this.DataAdapter = (IRelationalDataAdapter) new TestResultsSqlTable();
			((TestResultsSqlTable) this.DataAdapter).ConnectionName = this.ConnectionName;
			((TestResultsSqlTable) this.DataAdapter).ApplicationName = this.ApplicationName;

			// This must follow the adapter assignment, since it reads the adapter's metadata.
			this.TableDefinition.AdapterMetaData = DataAdapter.AdapterMetaData;
		}
#endregion
		
#region Public Properties

		public BaseClasses.Data.NumberColumn TestResultIDColumn {
			get {
				// Accessors rely on definition order: index 0 is TestResultID, index 1 is
				// TestResult.
				return (BaseClasses.Data.NumberColumn) this.TableDefinition.ColumnList[0];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.NumberColumn TestResultID {
			get {
				return TestResultsTable.Instance.TestResultIDColumn;
			}
		}

		public BaseClasses.Data.StringColumn TestResultColumn {
			get {
				return (BaseClasses.Data.StringColumn) this.TableDefinition.ColumnList[1];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.StringColumn TestResult {
			get {
				return TestResultsTable.Instance.TestResultColumn;
			}
		}

		
#endregion
		
#region Public Methods

		public static TestResultsRecord[] GetRecords(string where)
		{
			// Without paging arguments, reads use the first page and the maximum batch size.
			return GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}
		
		public static TestResultsRecord[] GetRecords(string where, OrderBy orderBy)
		{
			return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}
		
		public static TestResultsRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlFilter filter = null;
			// A null or whitespace filter string means no filter, so every row is read.
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			ArrayList recList = TestResultsTable.Instance.GetRecordList(filter, orderBy, pageIndex, pageSize);
			return (TestResultsRecord[]) recList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord"));
		}

		public static TestResultsRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			// A null WhereClause throws here, unlike Export, which accepts null.
			ArrayList recList = TestResultsTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
			return (TestResultsRecord[])recList.ToArray(Type.GetType("velnelio.Business.TestResultsRecord"));
		}

		public static int GetRecordCount(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			return (int) TestResultsTable.Instance.GetRecordListCount(filter, null);
		}

		public static int GetRecordCount(WhereClause where)
		{
			return (int)TestResultsTable.Instance.GetRecordListCount(where.GetFilter(), null);
		}

		public static TestResultsRecord GetRecord(string where)
		{
			OrderBy orderBy = null;
			return GetRecord(where, orderBy);
		}
		
		public static TestResultsRecord GetRecord(string where, OrderBy orderBy)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			// The smallest batch is read and only its first row is kept; null is returned when
			// nothing matches.
			ArrayList recList = TestResultsTable.Instance.GetRecordList(filter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
			TestResultsRecord rec = null;
			if (recList.Count > 0) {
				rec = (TestResultsRecord) recList[0];
			}
			return rec;
		}

		public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
		{
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, true);
			colsSelection.AddColumn(col);
			return TestResultsTable.Instance.GetColumnValues(colsSelection, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
		}

		public static DataTable GetDataTable(string where)
		{
			TestResultsRecord[] recs = GetRecords(where);
			return TestResultsTable.Instance.CreateDataTable((BaseRecord[]) recs, (string)null);
		}
		
		public static DataTable GetDataTable(string where, OrderBy orderBy)
		{
			TestResultsRecord[] recs = GetRecords(where, orderBy);
			return TestResultsTable.Instance.CreateDataTable((BaseRecord[]) recs, (string)null);
		}
		
		public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			TestResultsRecord[] recs = GetRecords(where, orderBy, pageIndex, pageSize);
			return TestResultsTable.Instance.CreateDataTable((BaseRecord[])recs, (string)null);
		}

		public static void DeleteRecords(string where)
		{
			// A blank filter returns without deleting anything, which guards against clearing the
			// whole table.
			if (where == null || where.Trim() == "") {
				return;
			}
			SqlFilter filter = new SqlFilter(where);
			TestResultsTable.Instance.DeleteRecordList(filter);
		}
		
		public static string Export(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			return TestResultsTable.Instance.ExportRecordData(filter);
		}

		public static string Export(WhereClause where)
		{
			BaseFilter iwhere = null;
			// With no WhereClause, every row is exported.
			if (where != null) {
				iwhere = where.GetFilter();
			}
			return TestResultsTable.Instance.ExportRecordData(iwhere);
		}

		public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, false);
			colsSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.SUM);
			return TestResultsTable.Instance.GetColumnStatistics(colsSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
	
		public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, false);
			colsSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.COUNT);
			return TestResultsTable.Instance.GetColumnStatistics(colsSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}

		public static BaseColumn[] GetColumns()
		{
			return TestResultsTable.Instance.TableDefinition.Columns;
		}

		public static ColumnList GetColumnList()
		{
			return TestResultsTable.Instance.TableDefinition.ColumnList;
		}

		public static IRecord CreateNewRecord()
		{
			return TestResultsTable.Instance.CreateRecord();
		}
		
		public static IRecord CreateNewRecord(string tempId)
		{
			return TestResultsTable.Instance.CreateRecord(tempId);
		}

		public static bool isReadOnlyColumn(string columnName)
		{
			BaseColumn c = GetColumn(columnName);
			// A name that matches no column counts as read-only.
			return c == null || c.IsValuesReadOnly;
		}

		public static BaseColumn GetColumn(string uniqueColumnName)
		{
			BaseColumn c;
			c = TestResultsTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
			return c;
		}

		/// <summary>
		/// Gets a record from this table given its ID.
		/// </summary>
		/// <param name="id">
		/// This is the unique persistent identifier of the record.
		/// For existing records, use the value in the record's primary key column. For new records, if you know the primary key,
		/// you can use <see cref="BaseClasses.Data.PrimaryKeyTable.NewRecord()"/> to generate a temporary unique persistent identifier.
		/// Otherwise, you can call NewValue to assign a unique value to a column such as an idenity column.
		/// </param>
		/// <param name="bMutable">
		/// If <code>true</code>, the record that is returned can be saved. If false, it is a lightweight readonly record
		/// that cannot be saved. You specify true for the bMutable parameter if you intend to make any changes to the record
		/// and save those changes to the database.
		/// </param>
		/// <remarks>
		/// To run this method, the end user of the running program must be authorized to read records from this table.
		/// Similarly, to save, change, or delete existing records, the end user of the running program must be authorized to
		/// save, change, or delete records from this table.
		/// </remarks>
		public static TestResultsRecord GetRecord(string id, bool bMutable)
		{
			// Get the record
			return (TestResultsRecord) TestResultsTable.Instance.GetRecordData(id, bMutable);
		}

		/// <summary>
		/// Gets a record from this table given its ID.
		/// </summary>
		/// <param name="id">
		/// This is the unique persistent identifier of the record.
		/// For existing records, use the value in the record's primary key column. For new records, if you know the primary key,
		/// you can use <see cref="BaseTestResultsTable.NewRecord()"/> to generate a temporary unique persistent identifier.
		/// Otherwise, you can call <see cref="BaseRecord.NewValue(BaseColumn)"/> to assign a unique value to a column such as an idenity column.
		/// </param>
		/// <param name="bMutable">
		/// If <code>true</code>, this method returns a record that can be edited and saved using <see cref="BaseRecord.Save()"/>. 
		/// If <code>false</code>, it returns a readonly record that cannot be saved.
		/// </param>
		/// <remarks>
		/// To run this method, the end user of the running program must be authorized to read records from this table.
		/// Similarly, to save, change, or delete existing records, the end user of the running program must be authorized to
		/// save, change, or delete records from this table.
		/// </remarks>
		public static TestResultsRecord GetRecord(KeyValue id, bool bMutable)
		{
			return (TestResultsRecord) TestResultsTable.Instance.GetRecordData(id, bMutable);
		}

		/// <summary>
		/// Creates a new record in the <see cref="TestResultsTable"></see> and returns the uniquely identifying 
		/// primary key used to retrieve it again using the static GetRecord method.
		/// </summary>
		/// <returns>The newly created primary key that identifies the created record.</returns>
		public KeyValue NewRecord(string TestResultValue)
		{
			// Only TestResult is set; the key is left to Create, and GetID then returns the new
			// key.
			IPrimaryKeyRecord rec = (IPrimaryKeyRecord) this.CreateRecord();
			rec.SetString(TestResultValue, TestResultColumn);
			rec.Create();
			return rec.GetID();
		}

		/// <summary>
		/// Deletes the record of the <see cref="TestResultsTable"></see> identified by the given primary key.
		/// </summary>
		public static void DeleteRecord(KeyValue kv)
		{
			TestResultsTable.Instance.DeleteOneRecord(kv);
		}
		
		public static bool DoesRecordExist(KeyValue kv)
		{
			bool doesExist = true;
			try {
				// Any exception, whether a missing row or a database error, is reported as not
				// existing.
				GetRecord(kv, false);
			} catch (Exception) {
				doesExist = false;
			}
			return doesExist;
		}
		
		public static ColumnList GetPrimaryKeyColumns()
		{
			if (TestResultsTable.Instance.TableDefinition.PrimaryKey != null) {
				return ((BaseKey)TestResultsTable.Instance.TableDefinition.PrimaryKey).Columns;
			}
			return null;
		}
		
		/// <summary>
		/// Converts the primary key represented as an array into a KeyValue object
		/// </summary>
		/// <param name="key">The primary key array</param>
		public static KeyValue GetKeyValue(object key)
		{
			KeyValue kv = null;
			if (TestResultsTable.Instance.TableDefinition.PrimaryKey != null) {
				bool iscompound = false;
				iscompound = ((BaseKey)TestResultsTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
				// Only composite keys use the array path; others are parsed from the key's string
				// form.
				if (iscompound && key.GetType().IsArray) {
					kv = new KeyValue();
					Array akey = (Array)key;
					if (akey != null) {
						ColumnList cols = ((BaseKey)TestResultsTable.Instance.TableDefinition.PrimaryKey).Columns;
						int i = 0;
						// Array positions must follow the key column order, or values land on the
						// wrong columns.
						foreach(BaseColumn col in cols) {
							string val = akey.GetValue(i).ToString();
							// Views use unique names and tables use internal names for the key
							// elements.
							if (TestResultsTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.VIEW) {
								kv.AddElement(col.UniqueName, val);
							} else {
								kv.AddElement(col.InternalName, val);
							}
							i++;
						}
					}
				} else {
					kv = TestResultsTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			}
			return kv;
		}
#endregion
	}
#region TestResultsTable Data Table Class

	/// <summary>
	/// Provides access to the schema information and record data of a database table or view named TestResults.
	/// </summary>
	/// <remarks>
	/// The connection details (name, password, database location) are stored in the Web.config file.
	/// The schema information includes the data type, length and default value of each table column.
	/// </remarks>
	/// <seealso cref="BaseTestResultsTable"></seealso> 
	/// <seealso cref="TestResultsRecord"></seealso>
	/// <seealso cref="BaseTestResultsRecord"></seealso>
	[SerializableAttribute()]
	public class TestResultsTable : BaseTestResultsTable, System.Runtime.Serialization.ISerializable, ISingleton
	{
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Only a helper type is written, so deserializing never copies table state.
			info.SetType(typeof(TestResultsTable_SerializationHelper));
		}
		
		/// <summary>
		/// SerializationHelper used by the .Net Serialization mechanism
		/// </summary>
		[Serializable]
		private class TestResultsTable_SerializationHelper : System.Runtime.Serialization.IObjectReference
		{
			///<summary>
			/// Returns the actual object that should be serialized
			///</summary>
			///<param name="context">Used by the serialization mechanism</param>
			///<returns>The actual object that should be serialized</returns>
			public virtual object GetRealObject(System.Runtime.Serialization.StreamingContext context)
			{
				// Deserialization returns the shared singleton and never a new table.
				return TestResultsTable.Instance;
			}
		}
		
		/// <summary>
		/// Provides a handle to this table
		/// </summary>
		public readonly static TestResultsTable Instance = new TestResultsTable();
		
		// Default (private) constructors should be used when inherited classes define additional constructors.
		private TestResultsTable() : base()
		{
		}
	}
#endregion
}
