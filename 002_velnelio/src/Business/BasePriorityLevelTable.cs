namespace velnelio.Business
{

#region "BasePriorityLevelTable class"

	/// <summary>
	/// The BasePriorityLevelTable class provides methods to easily work with
	/// ("CRUD" -- Create, Read, Update, Delete) data in the "PriorityLevel" table. 
	/// </summary> 
	/// <remarks>
	/// To customize this class, add your methods to the 
	/// PriorityLevelTable class in the PriorityLevelTable.cs file.
	/// </remarks>
	[System.Serializable()]
	public class BasePriorityLevelTable : BaseClasses.Data.PrimaryKeyTable
	{

#region "Constructor logic"

		private readonly string TableDefinitionString = PriorityLevelDefinition.GetXMLString();
	
		protected BasePriorityLevelTable()
		{
			this.Initialize();
		}

		protected virtual void Initialize()
		{
			// Create the object that holds all of the information about this table's columns.
			BaseClasses.Data.XmlTableDefinition xmlTableDefinition = new BaseClasses.Data.XmlTableDefinition(this.TableDefinitionString);
	
			this.TableDefinition = new BaseClasses.Data.TableDefinition();
			// The qualified names point at the derived PriorityLevelTable and PriorityLevelRecord
			// in App_Code, so records and table lookups resolve to the customizable subclasses,
			// not this base.
			this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code","velnelio.Business.PriorityLevelTable");
			// The definition must be filled from XML before the connection name is read and before
			// AdapterMetaData is attached below.
			xmlTableDefinition.InitializeTableDefinition(this.TableDefinition);
	
			this.ConnectionName = xmlTableDefinition.GetConnectionName();

			this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code","velnelio.Business.PriorityLevelRecord");
			this.ApplicationName = "App_Code";
	
			// The adapter gets the same connection and application names as the table so both
			// reach the same database.
			this.DataAdapter = new velnelio.Data.PriorityLevelSqlTable();
			((velnelio.Data.PriorityLevelSqlTable)this.DataAdapter).ConnectionName = this.ConnectionName;
			((velnelio.Data.PriorityLevelSqlTable)this.DataAdapter).ApplicationName = this.ApplicationName;
			this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
		}

#endregion

#region "Columns collection"

		public BaseClasses.Data.NumberColumn PriorityIDColumn
		{
			get
			{
				// Columns are taken by position in the XML definition: index 0 must be the numeric
				// key column and index 1 the string column, or these casts fail.
				return (BaseClasses.Data.NumberColumn)(((System.Collections.ArrayList)(this.TableDefinition.ColumnList))[0]);
			}
		}
	
		public static BaseClasses.Data.NumberColumn PriorityID
		{
			get { return PriorityLevelTable.Instance.PriorityIDColumn; }
		}

		public BaseClasses.Data.StringColumn PriorityLevelColumn
		{
			get
			{
				return (BaseClasses.Data.StringColumn)(((System.Collections.ArrayList)(this.TableDefinition.ColumnList))[1]);
			}
		}
	
		public static BaseClasses.Data.StringColumn PriorityLevel
		{
			get { return PriorityLevelTable.Instance.PriorityLevelColumn; }
		}

#endregion

#region "Static Convenience methods"

		/// <summary>
		/// Runs a query on the PriorityLevel table 
		/// using the specified filter parameters.
		/// </summary>
		public static PriorityLevelRecord[] GetRecords(string where)
		{
			// Defaults to the first page with the largest batch size, returning up to
			// MAX_BATCH_SIZE rows rather than a guaranteed full table.
			return GetRecords(where, (BaseClasses.Data.OrderBy)null,BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER,BaseClasses.Data.BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// Runs a query on the PriorityLevel table 
		/// using the specified filter and orderBy parameters.
		/// </summary>
		public static PriorityLevelRecord[] GetRecords(string where, BaseClasses.Data.OrderBy orderBy)
		{
			return GetRecords(where, orderBy,BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER,BaseClasses.Data.BaseTable.MAX_BATCH_SIZE);
		}

		/// <summary>
		/// Runs a query on the PriorityLevel table 
		/// using the specified filter, orderBy, and paging parameters.
		/// </summary>
		public static PriorityLevelRecord[] GetRecords(string where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
		{
			BaseClasses.Data.SqlFilter whereFilter = null;
			// A null, empty or whitespace-only filter becomes a null SqlFilter, which queries the
			// whole table rather than matching nothing.
			if (where != null && !where.Trim().Equals("") )
			{
				whereFilter = new BaseClasses.Data.SqlFilter(where);
			}

			System.Collections.ArrayList recList = PriorityLevelTable.Instance.GetRecordList(whereFilter, orderBy, pageIndex, pageSize);
			
			// Type.GetType resolves by name within the calling assembly, so PriorityLevelRecord
			// must live in the same assembly as this class.
			return (PriorityLevelRecord[])(recList.ToArray(System.Type.GetType("velnelio.Business.PriorityLevelRecord")));
		}

		/// <summary>
		/// Runs a query on the PriorityLevel table 
		/// using the specified "where" clause.
		/// </summary>
		public static PriorityLevelRecord[] GetRecords(BaseClasses.Data.WhereClause where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
		{
			// where must be non-null here; GetFilter is called without a check.
			System.Collections.ArrayList recList = PriorityLevelTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
			
			return (PriorityLevelRecord[])(recList.ToArray(System.Type.GetType("velnelio.Business.PriorityLevelRecord")));
		}

		public static int GetRecordCount(string where)
		{
			BaseClasses.Data.SqlFilter whereFilter = null;
			if (where != null && !where.Trim().Equals("") )
			{
				whereFilter = new BaseClasses.Data.SqlFilter(where);
			}

			return (int)PriorityLevelTable.Instance.GetRecordListCount(whereFilter, null);
		}

		public static int GetRecordCount(BaseClasses.Data.WhereClause where)
		{
			return (int)PriorityLevelTable.Instance.GetRecordListCount(where.GetFilter(), null);
		}

		/// <summary>
		/// Runs a query on the PriorityLevel table 
		/// using the specified filter parameters.
		/// </summary>
		/// <remarks>A single record will be returned if it is uniquely identified by the 
		/// parameters and values; otherwise, NULL will be returned.</remarks>
		public static PriorityLevelRecord GetRecord(string where)
		{
			BaseClasses.Data.OrderBy orderBy = null;
			return GetRecord(where, orderBy);
		}

		/// <summary>
		/// Runs a query on the PriorityLevel table 
		/// using the specified filter and orderBy parameters.
		/// </summary>
		public static PriorityLevelRecord GetRecord(string where, BaseClasses.Data.OrderBy orderBy)
		{
			BaseClasses.Data.SqlFilter whereFilter = null;
			if (where != null && !where.Trim().Equals("") )
			{
				whereFilter = new BaseClasses.Data.SqlFilter(where);
			}

			// Fetches only the first page at minimum batch size, so when several rows match, the
			// first one under orderBy is returned rather than null.
			System.Collections.ArrayList recList = PriorityLevelTable.Instance.GetRecordList(whereFilter, orderBy, BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER, BaseClasses.Data.BaseTable.MIN_BATCH_SIZE);
			
			PriorityLevelRecord rec = null;
			// An empty result yields null instead of throwing.
			if(recList.Count > 0)
			{
				rec = (PriorityLevelRecord)(recList[0]);
			}
			
			return rec;
		}

		public static string[] GetValues(BaseClasses.Data.BaseColumn col, BaseClasses.Data.WhereClause where, BaseClasses.Data.OrderBy orderBy, int maxItems)
		{
			// Selects a single column for a list of values, capped at maxItems and starting at the
			// first page.
			BaseClasses.Data.SqlBuilderColumnSelection sel = new BaseClasses.Data.SqlBuilderColumnSelection(false, true);
			sel.AddColumn(col);
			return PriorityLevelTable.Instance.GetColumnValues(sel, where.GetFilter(), orderBy, BaseClasses.Data.BaseTable.MIN_PAGE_NUMBER, maxItems);
		}

		public static System.Data.DataTable GetDataTable(string where)
		{
			PriorityLevelRecord[] recs = GetRecords(where);
			return PriorityLevelTable.Instance.CreateDataTable((BaseClasses.Data.BaseRecord[])recs, null);
		}

		public static System.Data.DataTable GetDataTable(string where, BaseClasses.Data.OrderBy orderBy)
		{
			PriorityLevelRecord[] recs = GetRecords(where, orderBy);
			return PriorityLevelTable.Instance.CreateDataTable((BaseClasses.Data.BaseRecord[])recs, null);
		}

		public static System.Data.DataTable GetDataTable(string where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
		{
			PriorityLevelRecord[] recs = GetRecords(where, orderBy, pageIndex, pageSize);
			return PriorityLevelTable.Instance.CreateDataTable((BaseClasses.Data.BaseRecord[])recs, null);
		}

		/// <summary>
		/// Deletes records from the PriorityLevel table
		/// using the specified filter.
		/// </summary>
		public static void DeleteRecords(string where)
		{
			// A blank filter deletes nothing; without this guard a null SqlFilter could reach
			// DeleteRecordList and match every row.
			if (where == null || where.Trim().Equals(""))
			{
				return;
			}

			BaseClasses.Data.SqlFilter whereFilter = new BaseClasses.Data.SqlFilter(where);
			PriorityLevelTable.Instance.DeleteRecordList(whereFilter);
		}

		/// <summary>
		/// Returns an XML string of records from the PriorityLevel table
		/// using the specified filter.
		/// </summary>
		public static string Export(string where)
		{
			BaseClasses.Data.SqlFilter whereFilter = null;
			if(where != null && !where.Trim().Equals(""))
			{
				whereFilter = new BaseClasses.Data.SqlFilter(where);
			}

			return PriorityLevelTable.Instance.ExportRecordData(whereFilter);
		}

		/// <summary>
		/// Returns an XML string of records from the PriorityLevel table
		/// using the specified filter.
		/// </summary>
		public static string Export(BaseClasses.Data.WhereClause where)
		{
			BaseClasses.Data.BaseFilter whereFilter = null;
			// A null WhereClause exports all records, unlike the other WhereClause overloads,
			// which call GetFilter directly and throw on null.
			if ((object)where != null) 
			{
				whereFilter = where.GetFilter();
			}
			
			return PriorityLevelTable.Instance.ExportRecordData(whereFilter);
		}
		
		/// <summary>
		/// Returns the sum of all records in this table for the specified 
		/// column, after filtering with the specified "where" clause, and returns the sum 
		/// </summary>
		public static string GetSum (BaseClasses.Data.BaseColumn col, BaseClasses.Data.WhereClause where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
		{
			// Returns the aggregate as a string; pageIndex and pageSize limit the rows fed into
			// the sum.
			BaseClasses.Data.SqlBuilderColumnSelection sel = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
			sel.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.Sum);
			return PriorityLevelTable.Instance.GetColumnStatistics(sel, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
	
		/// <summary>
		/// Returns the total count of all records in this table for the specified 
		/// column, after filtering with the specified "where" clause
		/// </summary>
		public static string GetCount (BaseClasses.Data.BaseColumn col, BaseClasses.Data.WhereClause where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
		{
			BaseClasses.Data.SqlBuilderColumnSelection sel = new BaseClasses.Data.SqlBuilderColumnSelection(false, false);
			sel.AddColumn(col, BaseClasses.Data.SqlBuilderColumnOperation.OperationType.Count);
			return PriorityLevelTable.Instance.GetColumnStatistics(sel, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
	
		/// <summary>
		/// Returns an array of all of the columns in the PriorityLevel table.
		/// </summary>
		public static BaseClasses.Data.BaseColumn[] GetColumns()
		{
			return PriorityLevelTable.Instance.TableDefinition.Columns;
		}

		/// <summary>
		/// Returns an list of all of the columns in the PriorityLevel table.
		/// </summary>
		public static BaseClasses.Data.ColumnList GetColumnList()
		{
			return PriorityLevelTable.Instance.TableDefinition.ColumnList;
		}

		/// <summary>
		/// Returns a new record
		/// </summary>
		public static BaseClasses.IRecord CreateNewRecord()
		{
			return PriorityLevelTable.Instance.CreateRecord();
		}

		/// <summary>
		/// Returns a new record
		/// </summary>
		public static BaseClasses.IRecord CreateNewRecord(string tempId)
		{
			return PriorityLevelTable.Instance.CreateRecord(tempId);
		}
		
		public static bool isReadOnlyColumn(string columnName)
		{
			// Unknown column names are treated as read-only so callers never try to write to a
			// column that does not exist.
			BaseClasses.Data.BaseColumn col = GetColumn(columnName);
			if (col == null) 
			{
				return true;
			}
			return col.IsValuesReadOnly;
		}
		
		public static BaseClasses.Data.BaseColumn GetColumn(string uniqueColumnName)
		{
			BaseClasses.Data.BaseColumn col = PriorityLevelTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
			return col;
		}

		/// <summary>
		/// Returns an instance of the record to which this table belongs.
		/// </summary>
		public static PriorityLevelRecord GetRecord(string id, bool bMutable)
		{
			return (PriorityLevelRecord)PriorityLevelTable.Instance.GetRecordData(id, bMutable);
		}

		public static PriorityLevelRecord GetRecord(BaseClasses.Data.KeyValue id, bool bMutable)
		{
			return (PriorityLevelRecord)PriorityLevelTable.Instance.GetRecordData(id, bMutable);
		}
		
		/// <summary>
		/// Adds a new record to the PriorityLevel table and commits it
		/// to the database. They keys for the new record are given as arguments.
		/// </summary>
		public BaseClasses.Data.KeyValue NewRecord(string PriorityLevelValue)
		{
			// The new row is written to the database by Create before its key is read, so GetID
			// returns the stored key.
			BaseClasses.IPrimaryKeyRecord rec = (BaseClasses.IPrimaryKeyRecord)this.CreateRecord();

			rec.SetString(PriorityLevelValue, PriorityLevelColumn);
			rec.Create();
			return rec.GetID();
		}

		/// <summary>
		/// Deletes an existing record of the PriorityLevel table.
		/// </summary>
		public static void DeleteRecord(BaseClasses.Data.KeyValue kv)
		{
			PriorityLevelTable.Instance.DeleteOneRecord(kv);
		}

		/// <summary>
		/// Returns whether a record with the given key exists.
		/// </summary>
		public static bool DoesRecordExist(BaseClasses.Data.KeyValue kv)
		{
			bool bExists = true;
			try
			{
				GetRecord(kv, false);
			}				
			catch (System.Exception)
			{
				bExists = false;
			}
			return bExists;
		}

		/// <summary>
		/// Returns the PriorityLevel table's ColumnList for primary key.
		/// </summary>
		public static BaseClasses.Data.ColumnList GetPrimaryKeyColumns()
		{
			if ((object)PriorityLevelTable.Instance.TableDefinition.PrimaryKey != null) 
			{
				return ((BaseClasses.Data.BaseKey)PriorityLevelTable.Instance.TableDefinition.PrimaryKey).Columns;
			}
			return null;
		}

		public static BaseClasses.Data.KeyValue GetKeyValue(object key)
		{
			BaseClasses.Data.KeyValue kv = null;
			// With no primary key defined this returns null, so callers must handle a null
			// KeyValue.
			if ((object)PriorityLevelTable.Instance.TableDefinition.PrimaryKey != null) 
			{
				bool isCompositeKey = false;
				isCompositeKey = ((BaseClasses.Data.BaseKey)PriorityLevelTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
				// Array keys are split into columns only for composite keys; a single-column key,
				// or a composite key passed as one string, goes through ParseValue on
				// key.ToString() instead.
				if (isCompositeKey && key.GetType().IsArray) 
				{
					kv = new BaseClasses.Data.KeyValue();
					System.Array keyArray = (System.Array)key;
					if (keyArray != null) 
					{
						BaseClasses.Data.ColumnList cl = ((BaseClasses.Data.BaseKey)PriorityLevelTable.Instance.TableDefinition.PrimaryKey).Columns;
						int i = 0;
						// Array elements are matched to primary key columns by position, so the
						// array must list values in the key's column order and have at least as
						// many elements as there are key columns, or GetValue throws.
						foreach (BaseClasses.Data.BaseColumn pkc in (System.Collections.ArrayList)cl)
						{
							string val = keyArray.GetValue(i).ToString();
							// SQL tables address key elements by UniqueName, other table types by
							// InternalName; mixing them would build a KeyValue the lookup cannot
							// match.
							if (PriorityLevelTable.Instance.TableDefinition.TableType == BaseClasses.Data.TableDefinition.TableTypes.SQL) 
							{
								kv.AddElement(pkc.UniqueName, val);
							}
							else 
							{
								kv.AddElement(pkc.InternalName, val);
							}
							i++;
						}
					}
				}
				else 
				{
					kv = PriorityLevelTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			}
			return kv;
		}

#endregion
	}

#endregion

}
