/*
 * Typed accessors for a status row with a numeric StatusID column and a text Status column, built
 * on PrimaryKeyRecord. Each property and Get/Set method reads or writes through the base GetValue,
 * SetValue or SetString, using a column object from the shared static TableUtils
 * (StatusTable.Instance), so every instance works against the same table definition. The Specified
 * properties tell whether a column holds a value, and the Default properties return the column's
 * configured default text.
 */
namespace velnelio.Business
{
	
	public class BaseStatusRecord : BaseClasses.Data.PrimaryKeyRecord
	{
	
		//---------------------------------------------------------------------
		//  Constructor
		//---------------------------------------------------------------------
	
		protected BaseStatusRecord() : base(TableUtils)
		{
		}

		/// <summary>
		/// Wraps an existing record and binds it to the same shared table definition as the
		/// parameterless constructor.
		/// </summary>
		protected BaseStatusRecord(BaseClasses.Data.PrimaryKeyRecord record) : base(record, TableUtils)
		{
		}

	
		//---------------------------------------------------------------------
		//  Public Instance Methods and Properties
		//---------------------------------------------------------------------
		public int StatusID
		{
			get
			{
				// Converts the stored value with no null check of its own, so test
				// StatusIDSpecified first when the column may be empty.
				return GetValue(TableUtils.StatusIDColumn).ToInt32();
			}
			set
			{
				BaseClasses.Data.ColumnValue columnValue = new BaseClasses.Data.ColumnValue(value);
				SetValue(columnValue, TableUtils.StatusIDColumn);
			}
		}
		
		public bool StatusIDSpecified
		{
			get
			{
				BaseClasses.Data.ColumnValue columnValue = GetValue(TableUtils.StatusIDColumn);
				// A missing ColumnValue and a database null both count as not specified.
				if (columnValue == null || columnValue.IsNull)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		public string StatusIDDefault
		{
		    get
		    {
			    // The default comes from the column definition, not from this record's current
			    // value.
			    return TableUtils.StatusIDColumn.DefaultValue;
		    }
		}
		
		
		public BaseClasses.Data.ColumnValue GetStatusIDValue()
		{
		    return GetValue(TableUtils.StatusIDColumn);
		}

		public int GetStatusIDFieldValue()
		{
			return GetValue(TableUtils.StatusIDColumn).ToInt32();
		}
		
		public void SetStatusIDFieldValue(BaseClasses.Data.ColumnValue val)
		{
		    SetValue(val, TableUtils.StatusIDColumn);
		}

		public void SetStatusIDFieldValue(string val)
		{	
			// Passes the raw text to the base SetString for conversion, unlike the numeric
			// overloads, which wrap the value in a ColumnValue first.
			SetString(val, TableUtils.StatusIDColumn);
		}

		public void SetStatusIDFieldValue(double val)
		{
			BaseClasses.Data.ColumnValue val1 = new BaseClasses.Data.ColumnValue(val);
			SetValue(val1, TableUtils.StatusIDColumn);
		}

		public void SetStatusIDFieldValue(decimal val)
		{
			BaseClasses.Data.ColumnValue val1 = new BaseClasses.Data.ColumnValue(val);
			SetValue(val1, TableUtils.StatusIDColumn);
		}
		public void SetStatusIDFieldValue(long val)
		{
			BaseClasses.Data.ColumnValue val1 = new BaseClasses.Data.ColumnValue(val);
			SetValue(val1, TableUtils.StatusIDColumn);
		}

		
		//---------------------------------------------------------------------
		public string Status
		{
			get
			{
				return GetValue(TableUtils.StatusColumn).ToString();
			}
			set
			{
				BaseClasses.Data.ColumnValue columnValue = new BaseClasses.Data.ColumnValue(value);
				SetValue(columnValue, TableUtils.StatusColumn);
			}
		}
		
		public bool StatusSpecified
		{
			get
			{
				BaseClasses.Data.ColumnValue columnValue = GetValue(TableUtils.StatusColumn);
				// Same null test as StatusIDSpecified, applied to the Status column.
				if (columnValue == null || columnValue.IsNull)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		public string StatusDefault
		{
		    get
		    {
			    return TableUtils.StatusColumn.DefaultValue;
		    }
		}
		
		
		public BaseClasses.Data.ColumnValue GetStatusValue()
		{
		    return GetValue(TableUtils.StatusColumn);
		}

		public string GetStatusFieldValue()
		{
			return GetValue(TableUtils.StatusColumn).ToString();
		}
		
		public void SetStatusFieldValue(BaseClasses.Data.ColumnValue val)
		{
		    SetValue(val, TableUtils.StatusColumn);
		}

		public void SetStatusFieldValue(string val)
		{
			BaseClasses.Data.ColumnValue val1 = new BaseClasses.Data.ColumnValue(val);
			SetValue(val1, TableUtils.StatusColumn);
		}

		//---------------------------------------------------------------------
	
		public static readonly StatusTable TableUtils = StatusTable.Instance;


	}
}
