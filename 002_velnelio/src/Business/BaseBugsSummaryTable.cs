/*
 * Gives typed access to the BugsSummary table. Initialize builds the table definition from the XML
 * that BugsSummaryDefinition supplies and attaches a BugsSummarySqlTable adapter. The column
 * properties read that definition's column list by position. Static wrappers send each query,
 * count, export, delete and key parse through BugsSummaryTable.Instance. A where string becomes an
 * SqlFilter. A null or blank one means no filter for reads and counts, but no action at all for
 * DeleteRecords.
 */
using System;
using System.Collections;
using System.Data;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using velnelio.Data;

namespace velnelio.Business
{
	[Serializable]
	public class BaseBugsSummaryTable : PrimaryKeyTable
    {
		/// <summary>
		/// This is a field initializer, so the XML is already here when the constructor calls
		/// Initialize.
		/// </summary>
		private readonly string TableDefinitionString = BugsSummaryDefinition.GetXMLString();

	
		//---------------------------------------------------------------------
		// Constructors
		//---------------------------------------------------------------------
		protected BaseBugsSummaryTable()
		{
			Initialize();
		}


		//---------------------------------------------------------------------
		// Initialization
		//---------------------------------------------------------------------
		protected virtual void Initialize()
		{
			XmlTableDefinition def = new XmlTableDefinition(this.TableDefinitionString);
	
			// Order matters here. The definition object must exist before def fills it, and the
			// adapter must exist before its AdapterMetaData is copied onto the definition at the
			// end.
			this.TableDefinition = new TableDefinition();
			this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.BugsSummaryTable");
			def.InitializeTableDefinition(this.TableDefinition);

			// The adapter below is given this same connection name and application name, so the
			// table and its adapter name one connection.
			this.ConnectionName = def.GetConnectionName();
			this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "velnelio.Business.BugsSummaryRecord");
			this.ApplicationName = "App_Code";
			this.DataAdapter = new velnelio.Data.BugsSummarySqlTable();
			(this.DataAdapter as velnelio.Data.BugsSummarySqlTable).ConnectionName = this.ConnectionName;
			(this.DataAdapter as velnelio.Data.BugsSummarySqlTable).ApplicationName = this.ApplicationName;
			// This runs last because the adapter's metadata is only there once the adapter has
			// been created above.
			this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
		}
		
		//---------------------------------------------------------------------
		// Columns
		//---------------------------------------------------------------------
        public NumberColumn BugIdColumn
        {
            get
            {
                // Columns are taken by position, so indexes 0 to 13 must follow the column order
                // of the XML definition. A reordered definition makes these casts throw or return
                // the wrong column.
                return (NumberColumn)(this.TableDefinition.ColumnList[0]);
            }
        }
        /// <summary>
        /// Each static column shortcut forwards to the matching instance property of
        /// BugsSummaryTable.Instance, so callers need no table object.
        /// </summary>
        public static NumberColumn BugId { get { return BugsSummaryTable.Instance.BugIdColumn; } }

        public DateColumn Date0Column
        {
            get
            {
                return (DateColumn)(this.TableDefinition.ColumnList[1]);
            }
        }
        public static DateColumn Date0 { get { return BugsSummaryTable.Instance.Date0Column; } }

        public NumberColumn UserId0Column
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[2]);
            }
        }
        public static NumberColumn UserId0 { get { return BugsSummaryTable.Instance.UserId0Column; } }

        public NumberColumn PriorityIDColumn
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[3]);
            }
        }
        public static NumberColumn PriorityID { get { return BugsSummaryTable.Instance.PriorityIDColumn; } }

        public NumberColumn StatusIDColumn
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[4]);
            }
        }
        public static NumberColumn StatusID { get { return BugsSummaryTable.Instance.StatusIDColumn; } }

        public NumberColumn AssignedColumn
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[5]);
            }
        }
        public static NumberColumn Assigned { get { return BugsSummaryTable.Instance.AssignedColumn; } }

        public NumberColumn FixedByColumn
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[6]);
            }
        }
        public static NumberColumn FixedBy { get { return BugsSummaryTable.Instance.FixedByColumn; } }

        public StringColumn DescriptionColumn
        {
            get
            {
                return (StringColumn)(this.TableDefinition.ColumnList[7]);
            }
        }
        public static StringColumn Description { get { return BugsSummaryTable.Instance.DescriptionColumn; } }

        public StringColumn EnvironmentColumn
        {
            get
            {
                return (StringColumn)(this.TableDefinition.ColumnList[8]);
            }
        }
        public static StringColumn Environment { get { return BugsSummaryTable.Instance.EnvironmentColumn; } }

        public StringColumn StepsToReproduceColumn
        {
            get
            {
                return (StringColumn)(this.TableDefinition.ColumnList[9]);
            }
        }
        public static StringColumn StepsToReproduce { get { return BugsSummaryTable.Instance.StepsToReproduceColumn; } }

        public ClobColumn NoteColumn
        {
            get
            {
                return (ClobColumn)(this.TableDefinition.ColumnList[10]);
            }
        }
        public static ClobColumn Note { get { return BugsSummaryTable.Instance.NoteColumn; } }

        public ImageColumn ImageAttachmentColumn
        {
            get
            {
                return (ImageColumn)(this.TableDefinition.ColumnList[11]);
            }
        }
        public static ImageColumn ImageAttachment { get { return BugsSummaryTable.Instance.ImageAttachmentColumn; } }

        public NumberColumn TaskIDColumn
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[12]);
            }
        }
        public static NumberColumn TaskID { get { return BugsSummaryTable.Instance.TaskIDColumn; } }

        public NumberColumn TestCaseIDColumn
        {
            get
            {
                return (NumberColumn)(this.TableDefinition.ColumnList[13]);
            }
        }
        public static NumberColumn TestCaseID { get { return BugsSummaryTable.Instance.TestCaseIDColumn; } }


		//---------------------------------------------------------------------
		// Column Wrappers
		//---------------------------------------------------------------------
		public static BugsSummaryRecord[] GetRecords(string where)
		{
			// Overloads without paging pass the inherited MIN_PAGE_NUMBER and MAX_BATCH_SIZE as
			// page index and page size. Without orderBy, they pass null ordering.
			return GetRecords(where, null, MIN_PAGE_NUMBER, MAX_BATCH_SIZE);
		}
		
		public static BugsSummaryRecord[] GetRecords(string where, OrderBy orderBy)
		{
			return GetRecords(where, orderBy, MIN_PAGE_NUMBER, MAX_BATCH_SIZE);
		}
		
		
		public static BugsSummaryRecord[] GetRecords(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			BaseFilter join = null;
			// A null, empty or whitespace-only where leaves join null, so no filter is applied.
			// Any other text becomes an SqlFilter unchanged.
			if(where != null && where.Trim() != "") 
			{
				SqlFilter whereFilter = new SqlFilter(where);

				join = (BaseFilter)whereFilter;
			}
			
			ArrayList recList = BugsSummaryTable.Instance.GetRecordList(join, orderBy, pageIndex, pageSize);
			
			// ToArray with the record type builds a BugsSummaryRecord array rather than an object
			// array, which is what makes the cast valid.
			return (BugsSummaryRecord[])recList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord"));
		}

		public static BugsSummaryRecord[] GetRecords(BaseClasses.Data.WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			// where is used directly, so this overload needs a non-null WhereClause.
			ArrayList recList = BugsSummaryTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);

			return (BugsSummaryRecord[])recList.ToArray(Type.GetType("velnelio.Business.BugsSummaryRecord"));
		}

		public static int GetRecordCount(string where)
		{
			BaseFilter join = null;
			if (where != null && where.Trim() != "")
			{
				SqlFilter whereFilter = new SqlFilter(where);
				join = (BaseFilter)whereFilter;
			}

			// A count needs no ordering, so null is passed for it.
			return (int)BugsSummaryTable.Instance.GetRecordListCount(join, null);
		}

		public static int GetRecordCount(BaseClasses.Data.WhereClause where)
		{
			return (int)BugsSummaryTable.Instance.GetRecordListCount(where.GetFilter(), null);
		}
		
		//---------------------------------------------------------------------
		public static BugsSummaryRecord GetRecord(string where)
		{
			
			OrderBy orderBy = null;

			return GetRecord(where, orderBy);
		}
		
		public static BugsSummaryRecord GetRecord(string where, OrderBy orderBy)
		{
			BaseFilter join = null;
			if(where != null && where.Trim() != "") 
			{
				SqlFilter whereFilter = new SqlFilter(where);

				join = (BaseFilter)whereFilter;
			}
			
			// Only the first page at MIN_BATCH_SIZE is read, and the first record is kept. With
			// several matches, orderBy decides which one is returned; with no match the result is
			// null.
			ArrayList recList = BugsSummaryTable.Instance.GetRecordList(join, orderBy, MIN_PAGE_NUMBER, MIN_BATCH_SIZE);
			
			BugsSummaryRecord rec = null;
			if(recList.Count > 0) 
			{
				rec = (BugsSummaryRecord)recList[0];
			}

			return rec;
		}
		
		
		public static string[] GetValues(BaseColumn col, BaseClasses.Data.WhereClause where, OrderBy orderBy, int maxItems)
		{
			// Selects only col, returning up to maxItems values from the first page, filtered by
			// where and sorted by orderBy. where must not be null.
			SqlBuilderColumnSelection colSelection = new SqlBuilderColumnSelection(false, true);
			colSelection.AddColumn(col);

			return BugsSummaryTable.Instance.GetColumnValues(colSelection, where.GetFilter(), orderBy, MIN_PAGE_NUMBER, maxItems);
		}
		
		//---------------------------------------------------------------------
		public static DataTable GetDataTable(string where)
		{
			BugsSummaryRecord[] recs = GetRecords(where);
	
			// Each DataTable overload first loads records through the matching GetRecords
			// overload, so the same blank-filter and paging rules apply.
			return BugsSummaryTable.Instance.CreateDataTable(recs, null);
		}
		
		public static DataTable GetDataTable(string where, OrderBy orderBy)
		{
			BugsSummaryRecord[] recs = GetRecords(where, orderBy);
			
			return BugsSummaryTable.Instance.CreateDataTable(recs, null);
		}
		
		public static DataTable GetDataTable(string where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			BugsSummaryRecord[] recs  = GetRecords(where, orderBy, pageIndex, pageSize);
			
			return BugsSummaryTable.Instance.CreateDataTable(recs, null);
		}

		//---------------------------------------------------------------------
		public static void DeleteRecords(string where)
		{
			// A blank where returns without deleting anything, so this method cannot clear the
			// whole table. A real filter deletes every matching record.
			if(where == null || where.Trim() == "")
			{
				return;
			}

		    SqlFilter whereFilter = new SqlFilter(where);
		    
			BugsSummaryTable.Instance.DeleteRecordList(whereFilter);
		}

		//---------------------------------------------------------------------
		public static string Export(string where)
		{
			BaseFilter join = null;
			if (where != null && where.Trim() != "")
			{
				SqlFilter whereFilter = new SqlFilter(where);
				join = (BaseFilter)whereFilter;
			}

			return BugsSummaryTable.Instance.ExportRecordData(join);
		}

		public static string Export(BaseClasses.Data.WhereClause where)
		{
			// A null where here exports with no filter.
			BaseClasses.Data.BaseFilter join = null;
			if (where != null)
			{
				join = where.GetFilter();
			}

			return BugsSummaryTable.Instance.ExportRecordData(join);
		}

		//---------------------------------------------------------------------
		public static string GetSum(BaseColumn col, BaseClasses.Data.WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			// GetSum and GetCount select one column with an aggregate and return the result as a
			// string, computed over the given filter, order and page.
			SqlBuilderColumnSelection colSelection = new SqlBuilderColumnSelection(false, false);
			colSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.Sum);

			return BugsSummaryTable.Instance.GetColumnStatistics(colSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
		
		public static string GetCount(BaseColumn col, BaseClasses.Data.WhereClause where, OrderBy orderBy, int pageIndex, int pageSize)
		{
			SqlBuilderColumnSelection colSelection = new SqlBuilderColumnSelection(false, false);
			colSelection.AddColumn(col, SqlBuilderColumnOperation.OperationType.Count);

			return BugsSummaryTable.Instance.GetColumnStatistics(colSelection, where.GetFilter(), orderBy, pageIndex, pageSize);
		}
		
		//---------------------------------------------------------------------
		public static BaseColumn[] GetColumns()
		{
		    return BugsSummaryTable.Instance.TableDefinition.Columns;
		}
		
		
		public static ColumnList GetColumnList()
		{
		    return BugsSummaryTable.Instance.TableDefinition.ColumnList;
		}
		
		
		//---------------------------------------------------------------------
		
		
		public static BaseClasses.IRecord CreateNewRecord()
		{
			return BugsSummaryTable.Instance.CreateRecord();
		}
		
		
		public static BaseClasses.IRecord CreateNewRecord(string tempId)
		{
			return BugsSummaryTable.Instance.CreateRecord(tempId);
		}

		//---------------------------------------------------------------------
		
		public static bool isReadOnlyColumn(string columnName)
		{
		    // When GetColumn finds nothing and returns null, the name is reported as read-only, so
		    // an unresolved column is never offered for writing.
		    BaseColumn c = GetColumn(columnName);
		    return c == null || c.IsValuesReadOnly;
		}
		

        public static BaseColumn GetColumn(string uniqueColumnName)
		{
		    // Matches the unique column name only.
		    BaseColumn c = BugsSummaryTable.Instance.TableDefinition.ColumnList.GetByUniqueName(uniqueColumnName);
		    return c;
		}


		public static BugsSummaryRecord GetRecord(string id, bool bMutable)
		{
			// bMutable is passed through to GetRecordData. The string form and the KeyValue form
			// differ only in how the key is given.
			return (BugsSummaryRecord)BugsSummaryTable.Instance.GetRecordData(id, bMutable);
		}

		public static BugsSummaryRecord GetRecord(BaseClasses.Data.KeyValue id, bool bMutable)
		{
			return (BugsSummaryRecord)BugsSummaryTable.Instance.GetRecordData(id, bMutable);
		}
	
	
		//---------------------------------------------------------------------
		public KeyValue NewRecord(string Date0Value, string UserId0Value, string PriorityIDValue, string StatusIDValue, string AssignedValue, string FixedByValue, string DescriptionValue, string EnvironmentValue, string StepsToReproduceValue, string NoteValue, string ImageAttachmentValue, string TaskIDValue, string TestCaseIDValue)
		{
			// Takes every column except BugId as text, in the column order above, and sets each
			// through SetString. After Create, it returns the key that GetID reports; BugId itself
			// is never set here.
			IPrimaryKeyRecord rec = (IPrimaryKeyRecord)this.CreateRecord();

			rec.SetString(Date0Value, Date0Column);
			rec.SetString(UserId0Value, UserId0Column);
			rec.SetString(PriorityIDValue, PriorityIDColumn);
			rec.SetString(StatusIDValue, StatusIDColumn);
			rec.SetString(AssignedValue, AssignedColumn);
			rec.SetString(FixedByValue, FixedByColumn);
			rec.SetString(DescriptionValue, DescriptionColumn);
			rec.SetString(EnvironmentValue, EnvironmentColumn);
			rec.SetString(StepsToReproduceValue, StepsToReproduceColumn);
			rec.SetString(NoteValue, NoteColumn);
			rec.SetString(ImageAttachmentValue, ImageAttachmentColumn);
			rec.SetString(TaskIDValue, TaskIDColumn);
			rec.SetString(TestCaseIDValue, TestCaseIDColumn);
			rec.Create();

			return rec.GetID();
		}
		
		//---------------------------------------------------------------------
		public static void DeleteRecord(KeyValue kv)
		{
			BugsSummaryTable.Instance.DeleteOneRecord(kv);
		}


		public static bool DoesRecordExist(BaseClasses.Data.KeyValue kv)
		{
			// Existence is tested by loading the record read-only. Any exception from GetRecord,
			// not only a missing row, gives false.
			bool result = true;

			try
			{
				GetRecord(kv, false);
			}
			catch (Exception)
			{
				result = false;
			}

			return result;
		}

		public static ColumnList GetPrimaryKeyColumns()
		{
			// Returns the primary key's columns, or null when the table definition has no primary
			// key.
			if(BugsSummaryTable.Instance.TableDefinition.PrimaryKey != null)
		    {
		        return ((BaseKey)BugsSummaryTable.Instance.TableDefinition.PrimaryKey).Columns;
		    }
			
		    // no primary key
		    return null;
		}



		//---------------------------------------------------------------------
		// Parsing 
		//---------------------------------------------------------------------
		public static KeyValue GetKeyValue(object key) 
		{
			// Stays null when the table has no primary key.
			KeyValue keyValue = null;

			if(BugsSummaryTable.Instance.TableDefinition.PrimaryKey != null)
			{
				bool u = false;

				u = ((BaseKey)BugsSummaryTable.Instance.TableDefinition.PrimaryKey).IsCompositeKey;
				// An array is split into key parts only for a composite key. Any other key,
				// including an array given for a single-column key, is parsed from its ToString
				// text.
				if( u
					&& key.GetType().IsArray)
				{
					keyValue = new KeyValue();

					Array arr = (Array)key;
					if(arr != null)
					{
						ColumnList columnList = ((BaseKey)BugsSummaryTable.Instance.TableDefinition.PrimaryKey).Columns;
						int pos = 0;

						// Array elements are matched to key columns by position, so the array must
						// list values in the key's column order and have at least as many
						// elements; extra elements are ignored. For a two-column key, {5, 7} gives
						// the first key column "5" and the second "7".
						foreach(BaseColumn column in columnList)
						{
							string value = arr.GetValue(pos).ToString();
							
							// Tables of type ADP_VIEW key their elements by UniqueName; other
							// tables use InternalName.
							if(BugsSummaryTable.Instance.TableDefinition.TableType == TableDefinition.TableTypes.ADP_VIEW)
							{
								keyValue.AddElement(column.UniqueName, value);
							}
							else
							{
								keyValue.AddElement(column.InternalName, value);
							}
							pos += 1;
						}
					}
				}
				else
				{
					keyValue = BugsSummaryTable.Instance.TableDefinition.PrimaryKey.ParseValue(key.ToString());
				}
			}

			return keyValue;
		}

    }

}
