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
	/// The generated superclass for the <see cref="TaskTable"></see> class.
	/// Provides access to the schema information and record data of a database table or view named Task.
	/// </summary>
	/// <remarks>
	/// The connection details (name, location) of the database and the name of the underlying database table
	/// or view are stored in the project's configuration file.
	/// The schema information include the data type, size and default value of each table column.
	/// </remarks>
	/// <seealso cref="TaskTable"></seealso>
	[SerializableAttribute()]
	public class BaseTaskTable : PrimaryKeyTable
	{
	
#region Private Constant Fields

		// TableDefinition data, derived from TableDefinition.xml when this class was generated.
		// Loading this is much faster than loading information from the XML file.
		private readonly string TableDefinitionString = TaskDefinition.GetXMLString();
#endregion
	
#region Constructors
		/// <summary>
		/// Initializes with a default value.
		/// </summary>
		/// <remarks>
		/// Use the object's public fields instead. The fields of this class are populated with default values.
		/// </remarks>
		protected BaseTaskTable() 
		{
			// Initialize the object's TableDefinition
			Initialize();
		}

		/// <summary>
		/// Retrieve this object's metadata from the definition.
		/// </summary>
		protected virtual void Initialize()
		{
			// The embedded definition string is parsed here, so the table never reads the XML
			// definition file at startup.
			XmlTableDefinition tableDef = new XmlTableDefinition(this.TableDefinitionString);
			this.TableDefinition = new TableDefinition();
			this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.TaskTable");
			// TableClassName is set before the definition is filled in from the XML; the later
			// steps read the filled definition, so this order must hold.
			tableDef.InitializeTableDefinition(this.TableDefinition);

			// The connection name comes from the parsed definition and must be set before the
			// adapter below copies it.
			this.ConnectionName = tableDef.GetConnectionName();
			this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.TaskRecord");
			this.ApplicationName = "App_Code";
			// The adapter is created after ConnectionName and ApplicationName are known, and each
			// table gets its own TaskSqlTable so it carries this table's connection settings.
			this.DataAdapter = (IRelationalDataAdapter) new TaskSqlTable();
			((TaskSqlTable) this.DataAdapter).ConnectionName = this.ConnectionName;
			((TaskSqlTable) this.DataAdapter).ApplicationName = this.ApplicationName;

			// Copying the adapter metadata only works after DataAdapter is assigned; moving this
			// line up would read a null adapter.
			this.TableDefinition.AdapterMetaData = DataAdapter.AdapterMetaData;
		}
#endregion
		
#region Public Properties

		public BaseClasses.Data.NumberColumn TaskIDColumn {
			get {
				// Column accessors depend on the column order in the definition: index 0 is
				// TaskID, 1 StartedDate, 2 TaskDscription, 3 ExpectedEndDate, 4 UserId0.
				// Reordering the definition breaks these casts.
				return (BaseClasses.Data.NumberColumn) this.TableDefinition.ColumnList[0];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.NumberColumn TaskID {
			get {
				// Static column properties always resolve through the singleton, so every caller
				// shares one TableDefinition.
				return TaskTable.Instance.TaskIDColumn;
			}
		}

		public BaseClasses.Data.DateColumn StartedDateColumn {
			get {
				return (BaseClasses.Data.DateColumn) this.TableDefinition.ColumnList[1];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.DateColumn StartedDate {
			get {
				return TaskTable.Instance.StartedDateColumn;
			}
		}

		public BaseClasses.Data.StringColumn TaskDscriptionColumn {
			get {
				return (BaseClasses.Data.StringColumn) this.TableDefinition.ColumnList[2];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.StringColumn TaskDscription {
			get {
				return TaskTable.Instance.TaskDscriptionColumn;
			}
		}

		public BaseClasses.Data.DateColumn ExpectedEndDateColumn {
			get {
				return (BaseClasses.Data.DateColumn) this.TableDefinition.ColumnList[3];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.DateColumn ExpectedEndDate {
			get {
				return TaskTable.Instance.ExpectedEndDateColumn;
			}
		}

		public BaseClasses.Data.NumberColumn UserId0Column {
			get {
				return (BaseClasses.Data.NumberColumn) this.TableDefinition.ColumnList[4];
			}
		}
	
		// The static property that corresponds to this column in this table class
		public static BaseClasses.Data.NumberColumn UserId0 {
			get {
				return TaskTable.Instance.UserId0Column;
			}
		}

		
#endregion
		
#region Public Methods

		public static TaskRecord[] GetRecords(string where)
		{
			// With no paging given, reads start at the first page with the largest batch size, so
			// the whole filtered set can come back in one call.
			return GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}
		
		public static TaskRecord[] GetRecords(string where, OrderBy orderBy)
		{
			return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}
		
		public static TaskRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlFilter filter = null;
			// A null, empty or whitespace-only filter string is treated as no filter, so the query
			// covers every row.
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			ArrayList recList = TaskTable.Instance.GetRecordList(filter, orderBy, pageIndex, pageSize);
			// The ArrayList is converted to a typed array by type name; the name must match the
			// record class or the cast fails.
			return (TaskRecord[]) recList.ToArray(Type.GetType("velnelio.Business.TaskRecord"));
		}

		public static TaskRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			// Unlike the string overloads, a null WhereClause here throws, because GetFilter is
			// called on it directly.
			ArrayList recList = TaskTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
			return (TaskRecord[])recList.ToArray(Type.GetType("velnelio.Business.TaskRecord"));
		}

		public static int GetRecordCount(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			// The count query takes no ordering, since order cannot change the number of rows.
			return (int) TaskTable.Instance.GetRecordListCount(filter, null);
		}

		public static int GetRecordCount(WhereClause where)
		{
			return (int)TaskTable.Instance.GetRecordListCount(where.GetFilter(), null);
		}

		public static TaskRecord GetRecord(string where)
		{
			OrderBy orderBy = null;
			return GetRecord(where, orderBy);
		}
		
		public static TaskRecord GetRecord(string where, OrderBy orderBy)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			// Only the smallest batch is requested, so just the first matching row in the given
			// order is read; null is returned when nothing matches.
			ArrayList recList = TaskTable.Instance.GetRecordList(filter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
			TaskRecord rec = null;
			if (recList.Count > 0) {
				rec = (TaskRecord) recList[0];
			}
			return rec;
		}

		public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
		{
			// The selection reads a single column, used for listing that column's values up to
			// maxItems.
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, true);
			colsSelection.AddColumn(col);
			return TaskTable.Instance.GetColumnValues(colsSelection, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
		}

		public static DataTable GetDataTable(string where)
		{
			TaskRecord[] recs = GetRecords(where);
			return TaskTable.Instance.CreateDataTable((BaseRecord[]) recs, (string)null);
		}
		
		public static DataTable GetDataTable(string where, OrderBy orderBy)
		{
			TaskRecord[] recs = GetRecords(where, orderBy);
			return TaskTable.Instance.CreateDataTable((BaseRecord[]) recs, (string)null);
		}
		
		public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			TaskRecord[] recs = GetRecords(where, orderBy, pageIndex, pageSize);
			return TaskTable.Instance.CreateDataTable((BaseRecord[])recs, (string)null);
		}

		public static void DeleteRecords(string where)
		{
			// An empty or whitespace filter returns without deleting, so this call can never
			// remove every row of the table.
			if (where == null || where.Trim() == "") {
				return;
			}
			SqlFilter filter = new SqlFilter(where);
			TaskTable.Instance.DeleteRecordList(filter);
		}
		
		public static string Export(string where)
		{
			SqlFilter filter = null;
			if (where != null && where.Trim() != "") {
				filter = new SqlFilter(where);
			}

			return TaskTable.Instance.ExportRecordData(filter);
		}

		public static string Export(WhereClause where)
		{
			BaseFilter iwhere = null;
			// A null WhereClause exports every row instead of throwing.
			if (where != null) {
				iwhere = where.GetFilter();
			}
			return TaskTable.Instance.ExportRecordData(iwhere);
		}

		public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, false);
			// SUM and COUNT build a selection with one aggregated column and return the result as
			// a string.
			colsSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.SUM);
			return TaskTable.Instance.GetColumnStatistics(colsSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
	
		public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection colsSelection = new SqlBuilderColumnSelection(false, false);
			colsSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.COUNT);
			return TaskTable.Instance.GetColumnStatistics(colsSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}

		public static BaseColumn[] GetColumns()
		{
			return TaskTable.Instance.TableDefinition.Columns;
		}

		public static ColumnList GetColumnList()
		{
			return TaskTable.Instance.TableDefinition.ColumnList;
		}

		public static IRecord CreateNewRecord()
		{
			return TaskTable.Instance.CreateRecord();
		}
		
		public static IRecord CreateNewRecord(string tempId)
		{
			return TaskTable.Instance.CreateRecord(tempId);
		}

		public static bool isReadOnlyColumn(string columnName)
		{
			BaseColumn c = GetColumn(columnName);
			// An unknown column name is reported as read-only, so callers never write to a column
			// they could not find.
			return c == null || c.IsValuesReadOnly;
		}

		public static BaseColumn GetColumn(string uniqueColumnName)
		{
			BaseColumn c;
			c = TaskTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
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
		public static TaskRecord GetRecord(string id, bool bMutable)
		{
			// Get the record
			return (TaskRecord) TaskTable.Instance.GetRecordData(id, bMutable);
		}

		/// <summary>
		/// Gets a record from this table given its ID.
		/// </summary>
		/// <param name="id">
		/// This is the unique persistent identifier of the record.
		/// For existing records, use the value in the record's primary key column. For new records, if you know the primary key,
		/// you can use <see cref="BaseTaskTable.NewRecord()"/> to generate a temporary unique persistent identifier.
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
		public static TaskRecord GetRecord(KeyValue id, bool bMutable)
		{
			return (TaskRecord) TaskTable.Instance.GetRecordData(id, bMutable);
		}

		/// <summary>
		/// Creates a new record in the <see cref="TaskTable"></see> and returns the uniquely identifying 
		/// primary key used to retrieve it again using the static GetRecord method.
		/// </summary>
		/// <returns>The newly created primary key that identifies the created record.</returns>
		public KeyValue NewRecord(string StartedDateValue, string TaskDscriptionValue, string ExpectedEndDateValue, string UserId0Value)
		{
			// Each value is set from a string and converted by its column; the key is not set
			// here, so Create must supply it before GetID can return it.
			IPrimaryKeyRecord rec = (IPrimaryKeyRecord) this.CreateRecord();
			rec.SetString(StartedDateValue, StartedDateColumn);
			rec.SetString(TaskDscriptionValue, TaskDscriptionColumn);
			rec.SetString(ExpectedEndDateValue, ExpectedEndDateColumn);
			rec.SetString(UserId0Value, UserId0Column);
			rec.Create();
			return rec.GetID();
		}

		/// <summary>
		/// Deletes the record of the <see cref="TaskTable"></see> identified by the given primary key.
		/// </summary>
		public static void DeleteRecord(KeyValue kv)
		{
			TaskTable.Instance.DeleteOneRecord(kv);
		}
		
		public static bool DoesRecordExist(KeyValue kv)
		{
			bool doesExist = true;
			try {
				// Any failure while reading, not only a missing row, makes this report false.
				GetRecord(kv, false);
			} catch (Exception) {
				doesExist = false;
			}
			return doesExist;
		}
		
		public static ColumnList GetPrimaryKeyColumns()
		{
			// Returns null when the table has no primary key defined.
			if (TaskTable.Instance.TableDefinition.PrimaryKey != null) {
				return ((BaseKey)TaskTable.Instance.TableDefinition.PrimaryKey).Columns;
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
			if (TaskTable.Instance.TableDefinition.PrimaryKey != null) {
				bool iscompound = false;
				iscompound = ((BaseKey)TaskTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
				// The array form is only used for composite keys; a single-column key, or a
				// composite key passed as one string, is parsed from key.ToString().
				if (iscompound && key.GetType().IsArray) {
					kv = new KeyValue();
					Array akey = (Array)key;
					if (akey != null) {
						ColumnList cols = ((BaseKey)TaskTable.Instance.TableDefinition.PrimaryKey).Columns;
						int i = 0;
						// Array elements are matched to key columns by position, so the array must
						// list values in key column order with at least as many elements as key
						// columns.
						foreach(BaseColumn col in cols) {
							string val = akey.GetValue(i).ToString();
							// Views key their elements by unique column name, tables by internal
							// name, to match how each kind of record is looked up.
							if (TaskTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.VIEW) {
								kv.AddElement(col.UniqueName, val);
							} else {
								kv.AddElement(col.InternalName, val);
							}
							i++;
						}
					}
				} else {
					// A null key throws here; with no primary key defined the method returns null
					// instead.
					kv = TaskTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			}
			return kv;
		}
#endregion
	}
#region TaskTable Data Table Class

	/// <summary>
	/// Provides access to the schema information and record data of a database table or view named Task.
	/// </summary>
	/// <remarks>
	/// The connection details (name, password, database location) are stored in the Web.config file.
	/// The schema information includes the data type, length and default value of each table column.
	/// </remarks>
	/// <seealso cref="BaseTaskTable"></seealso> 
	/// <seealso cref="TaskRecord"></seealso>
	/// <seealso cref="BaseTaskRecord"></seealso>
	[SerializableAttribute()]
	public class TaskTable : BaseTaskTable, System.Runtime.Serialization.ISerializable, ISingleton
	{
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Serialization writes only a helper type, so no table state is stored.
			info.SetType(typeof(TaskTable_SerializationHelper));
		}
		
		/// <summary>
		/// SerializationHelper used by the .Net Serialization mechanism
		/// </summary>
		[Serializable]
		private class TaskTable_SerializationHelper : System.Runtime.Serialization.IObjectReference
		{
			///<summary>
			/// Returns the actual object that should be serialized
			///</summary>
			///<param name="context">Used by the serialization mechanism</param>
			///<returns>The actual object that should be serialized</returns>
			public virtual object GetRealObject(System.Runtime.Serialization.StreamingContext context)
			{
				// On deserialization the helper hands back the existing singleton, so a restored
				// reference never creates a second table instance.
				return TaskTable.Instance;
			}
		}
		
		/// <summary>
		/// Provides a handle to this table
		/// </summary>
		public readonly static TaskTable Instance = new TaskTable();
		
		// Default (private) constructors should be used when inherited classes define additional constructors.
		private TaskTable() : base()
		{
		}
	}
#endregion
}
