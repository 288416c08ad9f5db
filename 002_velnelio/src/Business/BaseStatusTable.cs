using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Collections;
using System.Security.Cryptography;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
namespace velnelio.Business
{
#region "BaseStatusTable Class"

    /// <summary>
    /// The generated superclass for the <see cref="StatusTable"></see> class.
    /// </summary> 
    /// <remarks>
    /// This class is not intended to be instantiated directly.  To obtain an instance of this class, use the methods of the <see cref="StatusTable"></see>
    /// class.
    /// </remarks>
    /// <seealso cref="StatusTable"></seealso>
	[Serializable()]
	public class BaseStatusTable : PrimaryKeyTable
	{
		// =========================================================
        // 
        //    Do not write any code in this class.  This class is generated and
        //    any code you write will be overwritten the next time the table is 
        //    generated.
        // 
        //    Put all code in the StatusTable class.
        // 
		// =========================================================

        private readonly string TableDefinitionString = StatusDefinition.GetXMLString();

		#region "Table Constructors"
		
        /// <summary>
        /// Initialize is virtual and is called here, before any subclass constructor body runs, so
        /// an override must not rely on fields that a subclass constructor sets.
        /// </summary>
        protected BaseStatusTable()
        {
            Initialize();
        }
		#endregion

		#region "Initialization Functions"

        protected virtual void Initialize()
        {
            // The order matters. InitializeTableDefinition fills the column list that the column
            // properties index into. The connection name has to be read before it is copied onto
            // the adapter, and the adapter has to exist before its metadata is copied back onto
            // the definition.
            XmlTableDefinition tableDef = new XmlTableDefinition(TableDefinitionString);
            this.TableDefinition = new TableDefinition();

            // The class names are qualified with the "App_Code" assembly, the same name given to
            // ApplicationName and passed to the adapter.
            this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code" , "velnelio.Business.StatusTable");

            tableDef.InitializeTableDefinition(this.TableDefinition);

            this.ConnectionName = tableDef.GetConnectionName(); 
            this.RecordClassName =  System.Reflection.Assembly.CreateQualifiedName("App_Code" , "velnelio.Business.StatusRecord");
            this.ApplicationName = "App_Code";

            this.DataAdapter = new Data.StatusSqlTable();
            ((Data.StatusSqlTable)this.DataAdapter).ConnectionName = this.ConnectionName;
            ((Data.StatusSqlTable)this.DataAdapter).ApplicationName = this.ApplicationName;

            this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;

        }
		#endregion

		#region "Column Definitions"
		
		/// <summary>
		/// Columns are looked up by position: 0 is StatusID and 1 is Status. If the definition's
		/// column order changes, each property returns a different column, and the cast throws if
		/// that column's type differs.
		/// </summary>
		public NumberColumn StatusIDColumn
		{
			get
			{
			   return ((NumberColumn)(TableDefinition.ColumnList[0]));
			}
		}
		/// <summary>
		/// The static shortcuts go through the singleton, so callers never need an instance.
		/// </summary>
		public static NumberColumn StatusID
		{
			get
			{
				return StatusTable.Instance.StatusIDColumn;
			}
		}

        public StringColumn StatusColumn
        {
            get
            {
               return ((StringColumn)(TableDefinition.ColumnList[1]));
            }
        }
        public static StringColumn Status
        {
            get
            {
                return StatusTable.Instance.StatusColumn;
            }
        }

		#endregion

		#region "Public Methods"

		#region "GetRecord Methods"
		
		#region "By Filter"
		
		/// <summary>
		/// Gets an array of Status records from the data store using the specified filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <returns>Array of Status records </returns>
		public static StatusRecord[] GetRecords(string where)
		{
			// The defaults are no ordering, the first page and the largest batch size.
			return GetRecords(where, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// Gets an array of Status records from the data store using the specified filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <param name="orderBy">The filter to use to specify the order of the records returned.</param>
		/// <returns>Array of Status records </returns>
		public static StatusRecord[] GetRecords(string where, OrderBy orderBy)
		{
			return GetRecords(where, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// Gets an array of Status records from the data store using the specified filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <param name="orderBy">The filter to use to specify the order of the records returned.</param>
		/// <param name="pageIndex">The page number (starting at 1) of records to return.</param>
		/// <param name="pageSize">The number of records to return per page.</param>
		/// <remarks>For example, <code>GetRecords(filter, null, 2, 5)</code> will return an array of Status records from the data store starting with record 6, up to a maximum of 5 records.  If there are only 3 records with record number 6 or greater, then the array will contain 3 records.</remarks>
		/// <returns>Array of Status records </returns>
		public static StatusRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlFilter whereFilter = null;
			// A null, empty or whitespace-only filter string means no filter, so every row
			// matches.
			if (where != null && where.Trim() != "")
			{
				whereFilter = new SqlFilter(where);
			}

		    ArrayList recList = StatusTable.Instance.GetRecordList(whereFilter, orderBy, pageIndex, pageSize);
			// Type.GetType with an unqualified name searches only the executing assembly and
			// mscorlib, so StatusRecord must stay in this assembly under this full name.
			return (StatusRecord[])(recList.ToArray(Type.GetType("velnelio.Business.StatusRecord")));
		}
		#endregion

		#region "By WhereClause"
		
		/// <summary>
		/// Gets an array of Status records from the data store using the specified filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <param name="orderBy">The filter to use to specify the order of the records returned.</param>
		/// <param name="pageIndex">The page number (starting at 1) of records to return.</param>
		/// <param name="pageSize">The number of records to return per page.</param>
		/// <remarks>For example, <code>GetRecords(filter, null, 2, 5)</code> will return an array of Status records from the data store starting with record 6, up to a maximum of 5 records.  If there are only 3 records with record number 6 or greater, then the array will contain 3 records.</remarks>
		/// <returns>Array of Status records </returns>
		public static StatusRecord[] GetRecords(WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
		    // Here where must not be null. Only Export(WhereClause) accepts a null clause.
		    ArrayList recList = StatusTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
			return (StatusRecord[])(recList.ToArray(Type.GetType("velnelio.Business.StatusRecord")));
		}
		#endregion

		#endregion

		#region "GetRecordCount Methods"

		#region "By Filter"

		/// <summary>
		/// Gets the number of Status records in the data store using the specified filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <returns>The total number of Status records.</returns>
		public static int GetRecordCount(string where)
		{
			SqlFilter whereFilter = null;
			if (where != null && where.Trim() != "")
			{
				whereFilter = new SqlFilter(where);
			}

			int count = (int)StatusTable.Instance.GetRecordListCount(whereFilter, null);

			return count;
		}
		#endregion

		#region "By WhereClause"
		
		/// <summary>
		/// Gets the number of Status records in the data store using the specified filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <returns>The total number of Status records.</returns>
		public static int GetRecordCount(WhereClause where)
		{
			int count = (int)StatusTable.Instance.GetRecordListCount(where.GetFilter(), null);

			return count;
		}

		#endregion

		#endregion

		#region "GetRecord Methods"


		#region "By Filter"
		
		/// <summary>
		/// Gets a Status record from the data store using an SQL filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <remarks>Passing an SQL filter containing WHERE as the $where parameter will produce an error.</remarks>
		/// <returns>A Status record </returns>
		public static StatusRecord GetRecord(string where)
		{
			OrderBy orderByFilter = null;
			return GetRecord(where, orderByFilter);
		}

		/// <summary>
		/// Gets a Status record from the data store using an SQL filter.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <param name="orderBy">The filter to use to specify the order of the records returned.</param>
		/// <remarks>Passing an SQL filter containing WHERE as the $where parameter will produce an error.</remarks>
		/// <returns>A Status record </returns>
		public static StatusRecord GetRecord(string where, OrderBy orderBy)
		{
   		    SqlFilter whereFilter = null;
			if (where != null && where.Trim() != "")
			{
				whereFilter = new SqlFilter(where);
			}

 		    // This fetches a one-record batch from the first page. It returns null when nothing
 		    // matches, and when several rows match it returns the first in orderBy order.
 		    ArrayList recList = StatusTable.Instance.GetRecordList(whereFilter, orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
			StatusRecord rec = null;
		    if (recList.Count > 0)
			{
 		        rec = (StatusRecord)recList[0];
 			}

            return rec;
		}

		#endregion

		#endregion

		#region "GetValues Methods"

		#region "By WhereClause"
		
		/// <summary>
		/// Gets a list of the same column's value from the data store using the where clause filter and returning the specified number of items.
		/// </summary>
		/// <remarks>This method can be used to fill a drop-down or check-box list.</remarks>
		/// <param name="where">The filter parameters to select records.</param>
		/// <param name="col">The column name</param>
		/// <param name="orderBy">The filter to use to specify the order of the records returned.</param>
		/// <param name="maxItems">The maximum number of items to return.</param>
		/// <returns>A list of the same column's values </returns>
		public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
		{
			SqlBuilderColumnSelection  columns = new SqlBuilderColumnSelection (false, true);
			columns.AddColumn(col);

			// At most maxItems values are returned, always taken from the first page.
			return StatusTable.Instance.GetColumnValues(columns, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
		}
		#endregion

		#endregion

		#region "GetDataTable Methods"

		#region "By Filter"

        /// <summary>
        /// Gets a DataTable based on the $filter passed in.
        /// </summary>
        /// <param name="where">The filter to use to select records.</param>
        public static DataTable GetDataTable(string where)
        {
			// The table is built from a single full-size fetch, so it holds at most MAX_BATCH_SIZE
			// rows.
			StatusRecord[] recs = velnelio.Business.StatusTable.GetRecords(where);
			return StatusTable.Instance.CreateDataTable(recs, null);
		}

        /// <summary>
        /// Gets a DataTable based on the $filter passed in.
        /// </summary>
        /// <param name="where">The filter to use to select records.</param>
        /// <param name="orderBy">The filter to use to specify the order of the records returned.</param>
        public static DataTable GetDataTable(string where, OrderBy orderBy)
        {
			StatusRecord[] recs = velnelio.Business.StatusTable.GetRecords(where, orderBy);
			return StatusTable.Instance.CreateDataTable(recs, null);
		}

		/// <summary>
		/// Gets a DataTable based on the $filter passed in.
		/// </summary>
		/// <param name="where">The filter to use to select records.</param>
		/// <param name="orderBy">The filter to use to specify the order of the records returned.</param> 
        /// <param name="pageIndex">The page number (starting at 1) of records to return.</param>
        /// <param name="pageSize">The number of records to return per page.</param>
        public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
        {
			StatusRecord[] recs = velnelio.Business.StatusTable.GetRecords(where, orderBy, pageIndex, pageSize);
			return StatusTable.Instance.CreateDataTable(recs, null);
		}
		#endregion

		#endregion

		#region "DeleteRecord Methods"

		#region "By Filter"

		public static void DeleteRecords(string where)
		{
			// A blank filter returns without deleting anything, so an empty string can never
			// delete every row.
			if (where == null || where.Trim() == "")
			{
				return;
			}

			SqlFilter whereFilter = new SqlFilter(where);

			StatusTable.Instance.DeleteRecordList(whereFilter);
		}

		#endregion

		#endregion

		#region "Export Methods"

		#region "By Filter"
		
		public static string Export(string where)
		{
			SqlFilter whereFilter = null;
			// Unlike DeleteRecords, a blank filter here exports every row.
			if (where != null && where.Trim() != "")
			{
				whereFilter = new SqlFilter(where);
			}

		    return StatusTable.Instance.ExportRecordData(whereFilter);
		}

		public static string Export(WhereClause where)
		{
			BaseFilter whereFilter = null;
			// A null clause also exports every row.
			if (where != null)
			{
				whereFilter = where.GetFilter();
			}

		    return StatusTable.Instance.ExportRecordData(whereFilter);
		}
		#endregion

		#endregion

		#region "Misc Methods"
		
		#region "By WhereClause"
		
		public static string GetSum(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection columns = new SqlBuilderColumnSelection(false, false);
			// The sum covers only the requested page of filtered rows and comes back as a string.
			columns.AddColumn(col, SqlBuilderColumnOperation.OperationType.SUM);
			return StatusTable.Instance.GetColumnStatistics(columns, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
		
		public static string GetCount(BaseColumn col, WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection columns = new SqlBuilderColumnSelection(false, false);
			columns.AddColumn(col, SqlBuilderColumnOperation.OperationType.COUNT);
			return StatusTable.Instance.GetColumnStatistics(columns, where.GetFilter(), orderBy, pageIndex, pageSize);
		}

		#endregion

		#endregion

		#region "Convenience methods to get column names as a string."

		public static BaseColumn[] GetColumns()
		{
		    return StatusTable.Instance.TableDefinition.Columns;
		}

		public static ColumnList GetColumnList()
		{
		    return StatusTable.Instance.TableDefinition.ColumnList;
		}
		#endregion

		#region "Create Methods and Convenience methods to create a new Record."
		
		/// <summary>
		/// Returns a new Status object.  Use this method to obtain a new instance of a Status object.
		/// </summary>
		public static IRecord CreateNewRecord()
		{
            return StatusTable.Instance.CreateRecord();
		}
		
		/// <summary>
		/// Returns a new Status object.  Use this method to obtain a new instance of a Status object.
		/// </summary>
		/// <param name="tempId">A temporary id.  This id will be replaced with the actual primary key by the AddNew form.  This id shoulq be used when master-detail records are added together.</param>
		public static IRecord CreateNewRecord(string tempId)
		{
            return StatusTable.Instance.CreateRecord(tempId);
		}
		
		#endregion

		#region "Convenience methods to discover whether a field is read-only."

        public static bool isReadOnlyColumn(string columnName)
        {
            BaseColumn col = GetColumn(columnName);
            if (col == null)
            {
                // A column name that is not found is reported as read-only, so callers never write
                // to it.
                return true;
            }
			return col.IsValuesReadOnly;
        }

        public static BaseColumn GetColumn(string uniqueColumnName)
        {
            // Returns null for an unknown unique name, which isReadOnlyColumn treats as read-only.
            BaseColumn col = StatusTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
            return col;
        }

		#endregion

		#region "Convenience method to get the Where Clause corresponding to a Primary Key."

        public static StatusRecord GetRecord(string id, bool bMutable)
        {
            return (StatusRecord)StatusTable.Instance.GetRecordData(id, bMutable);
        }

        public static StatusRecord GetRecord(KeyValue id, bool bMutable)
        {
            return (StatusRecord)StatusTable.Instance.GetRecordData(id, bMutable);
        }
		#endregion

		#region "Insert methods"
		
        /// <summary>
        /// Inserts a new row in the Status table.
        /// </summary>
		public KeyValue NewRecord(string StatusIDValue
			, string StatusValue
			)
		{
		    // Both values are given as strings and parsed against their columns. Create writes the
		    // row, and the key returned is read from the record after that write.
		    IPrimaryKeyRecord rec = (IPrimaryKeyRecord) this.CreateRecord();

   			rec.SetString(StatusIDValue, StatusIDColumn);
   			rec.SetString(StatusValue, StatusColumn);
   			rec.Create();
   			return rec.GetID();
		}
		
		#endregion

		#region "Delete methods"

		public static void DeleteRecord(KeyValue kv)
		{
			StatusTable.Instance.DeleteOneRecord(kv);
		}

		#endregion

		#region "Public Static finders for each Finder"

		public static bool DoesRecordExist(KeyValue kv)
		{
			// Any exception from the lookup counts as "does not exist", not only a missing row.
			bool bExists = true;
			try
			{
				GetRecord(kv, false);
			}
			catch (Exception)
			{
				bExists = false;
			}
			return bExists;
		}

		#endregion

		#region "Convenience method to get the Primary Key Field"
		public static ColumnList GetPrimaryKeyColumns()
		{
			if (StatusTable.Instance.TableDefinition.PrimaryKey != null)
			{
				return ((BaseKey)StatusTable.Instance.TableDefinition.PrimaryKey).Columns;
			}
			// Returns null when the table definition has no primary key.
			return null;
		}

		#endregion

		#region "Convenience method to get the Primary Key given a ShPrimaryKey"
		public static KeyValue GetKeyValue(object key)
		{
			KeyValue pk = null;
			 
			// With no primary key defined, the result stays null. The key argument must not be
			// null, because GetType is called on it.
			if (StatusTable.Instance.TableDefinition.PrimaryKey != null)
			{
				bool isCompositeKey = false;
				isCompositeKey = ((BaseKey)StatusTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;

				// An array is split into parts only for a composite key. Its elements are matched
				// to the key columns by position, so it needs at least one element per column, or
				// GetValue throws IndexOutOfRangeException.
				if (isCompositeKey && key.GetType().IsArray)
				{
					pk = new KeyValue();

					Array keyArray = (Array)key;

					if (keyArray != null)
					{
						ColumnList cols = ((BaseKey)StatusTable.Instance.TableDefinition.PrimaryKey).Columns;
						int i = 0;
						foreach (BaseColumn col in cols)
						{
							string keyValue = keyArray.GetValue(i).ToString();

							// Editable-adapter tables name each key part by the column's unique
							// name. All other tables use the internal name.
							if (StatusTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.EDITABLE_ADAPTER)
							{
								pk.AddElement(col.UniqueName, keyValue);
							}
							else
							{
								pk.AddElement(col.InternalName, keyValue);
							}
							i++;
						}
					}
				}
				else
				{
				    // A single key, or a non-array value, is parsed from its string form.
				    pk = StatusTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			 }

			return pk;
		}
		#endregion

		#endregion
	}
	#endregion
}
