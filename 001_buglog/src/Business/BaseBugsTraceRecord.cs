using System;
using System.Data;
using System.Data.SqlClient;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using buglog.Business;

namespace buglog.Business
{
/// <summary>
/// The generated superclass for the <see cref="BugsTraceRecord"></see> class.
/// Provides access to the schema information and record data of a database table or view named &quot;BugsTrace&quot;.
/// The schema information includes both general information about the table and detailed information about the table columns.
/// The record data is provided as the individual fields of the record.
/// </summary>
/// <remarks>
/// This is a supporting file generated for the BaseClasses Framework .NET. It corresponds to the database table structure.
/// Methods and static Variables are provided to access the schema and data information, as well as to search, create, update and delete records.
/// To avoid overwriting, modify the BugsTraceRecord class instead of this corresponding generated class.
/// <p>Table: BugsTrace
/// <br />Primary Keys: BugID
/// <br />Columns: BugID, Data0, Priority, Status, AssignedTo, FixedBy, BugDescription, Enviroment, StepsToReproduce, Note, UserId0
/// </p></remarks>
/// <seealso cref="BugsTraceRecord"/>
/// <seealso cref="BugsTraceTable"/>
public class BaseBugsTraceRecord : PrimaryKeyRecord 
{
	/// <summary>
	/// BugsTraceRecord inherits this field, so BugsTraceRecord.TableUtils used throughout this
	/// class is this same instance. Every record of this type shares one table object, and each
	/// getter and setter below resolves its column through it.
	/// </summary>
	public static readonly BugsTraceTable TableUtils = BugsTraceTable.Instance;

	/// <summary>
	/// New records are bound to the shared table object so that column lookups and saves go to the
	/// BugsTrace table.
	/// </summary>
	protected BaseBugsTraceRecord() : base(BaseBugsTraceRecord.TableUtils) {}
	/// <summary>
	/// Copies an existing record into this type, still bound to the BugsTrace table, so its field
	/// values can be read through the typed members here.
	/// </summary>
	protected BaseBugsTraceRecord(PrimaryKeyRecord record) : base(record, BaseBugsTraceRecord.TableUtils) {}

	#region Convenience methods to get/set values of the Data fields
	#region BugID
	/// <summary>
	/// Gets the value of the <see cref="BugID"/> field.
	/// </summary>
	public ColumnValue GetBugIDValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.BugIDColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="BugID"/> field,
	/// as an <see cref="System.Int32"/> value.
	/// This method will never return null.
	/// </summary>
	public int GetBugIDFieldValue() 
	{
		// ToInt32 runs on whatever the column holds, so a null or non-numeric BugID is converted
		// by ColumnValue rather than checked here; use BugIDSpecified first when null must be told
		// apart from a real id.
		return (GetValue(BugsTraceRecord.TableUtils.BugIDColumn).ToInt32());
	}
	#endregion
	#region Data0
	/// <summary>
	/// Gets the value of the <see cref="Data0"/> field.
	/// </summary>
	public ColumnValue GetData0Value() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.Data0Column));
	}

	/// <summary>
	/// Gets the value of the <see cref="Data0"/> field,
	/// as a <see cref="System.DateTime"/> value.
	/// This method will never return null.
	/// </summary>
	public System.DateTime GetData0FieldValue() 
	{
		// The return type is a non-nullable DateTime, so a null Data0 cannot come back as null;
		// check Data0Specified before trusting the result.
		return (GetValue(BugsTraceRecord.TableUtils.Data0Column).ToDateTime());
	}

	/// <summary>
	/// Sets the value of the <see cref="Data0"/> field.
	/// </summary>
	public void SetData0FieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.Data0Column);
	}

	/// <summary>
	/// Sets the value of the <see cref="Data0"/> field.
	/// </summary>
	public void SetData0FieldValue(string val) 
	{
		// A string goes to SetString instead of being wrapped in a ColumnValue, so parsing the
		// text into a date is left to the base record.
		SetString(val, BugsTraceRecord.TableUtils.Data0Column);
	}

	/// <summary>
	/// Sets the value of the <see cref="Data0"/> field.
	/// </summary>
	public void SetData0FieldValue(System.DateTime val) 
	{
		// Wrapping the DateTime in a ColumnValue keeps every setter on the single SetValue path,
		// the same path the ColumnValue overload uses.
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.Data0Column);
	}
	#endregion
	#region Priority
	/// <summary>
	/// Gets the value of the <see cref="Priority"/> field.
	/// </summary>
	public ColumnValue GetPriorityValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.PriorityColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="Priority"/> field,
	/// as a <see cref="System.String"/> value.
	/// This method will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string GetPriorityFieldValue() 
	{
		// ToString on the column value is what keeps this from returning null; an unset Priority
		// comes back as whatever ColumnValue yields, not a null reference.
		return (GetValue(BugsTraceRecord.TableUtils.PriorityColumn).ToString());
	}

	/// <summary>
	/// Sets the value of the <see cref="Priority"/> field.
	/// </summary>
	public void SetPriorityFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.PriorityColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="Priority"/> field.
	/// </summary>
	public void SetPriorityFieldValue(string val) 
	{
		// Unlike the numeric and date fields, strings are wrapped directly rather than passed to
		// SetString, since the column already holds text and needs no parsing.
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.PriorityColumn);
	}
	#endregion
	#region Status
	/// <summary>
	/// Gets the value of the <see cref="Status"/> field.
	/// </summary>
	public ColumnValue GetStatusValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.StatusColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="Status"/> field,
	/// as a <see cref="System.String"/> value.
	/// This method will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string GetStatusFieldValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.StatusColumn).ToString());
	}

	/// <summary>
	/// Sets the value of the <see cref="Status"/> field.
	/// </summary>
	public void SetStatusFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.StatusColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="Status"/> field.
	/// </summary>
	public void SetStatusFieldValue(string val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.StatusColumn);
	}
	#endregion
	#region AssignedTo
	/// <summary>
	/// Gets the value of the <see cref="AssignedTo"/> field.
	/// </summary>
	public ColumnValue GetAssignedToValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.AssignedToColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="AssignedTo"/> field,
	/// as an <see cref="System.Int32"/> value.
	/// This method will never return null.
	/// </summary>
	public int GetAssignedToFieldValue() 
	{
		// Only int comes out even though double, decimal and long can be stored; a value outside
		// the Int32 range, or with a fraction, depends on ToInt32 for how it converts.
		return (GetValue(BugsTraceRecord.TableUtils.AssignedToColumn).ToInt32());
	}

	/// <summary>
	/// Sets the value of the <see cref="AssignedTo"/> field.
	/// </summary>
	public void SetAssignedToFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.AssignedToColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="AssignedTo"/> field.
	/// </summary>
	public void SetAssignedToFieldValue(string val) 
	{
		// Text such as "42" goes to SetString so the base record can turn it into the column's
		// type; the double, decimal and long overloads below skip that step.
		SetString(val, BugsTraceRecord.TableUtils.AssignedToColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="AssignedTo"/> field.
	/// </summary>
	public void SetAssignedToFieldValue(double val) 
	{
		// A double is stored as given, and the int getter converts it only on read, so a value
		// like 3.7 is not rounded at this point.
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.AssignedToColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="AssignedTo"/> field.
	/// </summary>
	public void SetAssignedToFieldValue(decimal val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.AssignedToColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="AssignedTo"/> field.
	/// </summary>
	public void SetAssignedToFieldValue(long val) 
	{
		// A long above Int32.MaxValue, such as 3000000000, is accepted here, but it cannot come
		// back unchanged through the int getter.
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.AssignedToColumn);
	}
	#endregion
	#region FixedBy
	/// <summary>
	/// Gets the value of the <see cref="FixedBy"/> field.
	/// </summary>
	public ColumnValue GetFixedByValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.FixedByColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="FixedBy"/> field,
	/// as an <see cref="System.Int32"/> value.
	/// This method will never return null.
	/// </summary>
	public int GetFixedByFieldValue() 
	{
		// As with AssignedTo, a null FixedBy still yields an int, so a record nobody has fixed
		// cannot be told apart here; use FixedBySpecified for that.
		return (GetValue(BugsTraceRecord.TableUtils.FixedByColumn).ToInt32());
	}

	/// <summary>
	/// Sets the value of the <see cref="FixedBy"/> field.
	/// </summary>
	public void SetFixedByFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.FixedByColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="FixedBy"/> field.
	/// </summary>
	public void SetFixedByFieldValue(string val) 
	{
		// Numeric text is handed to the base record for parsing instead of being converted here.
		SetString(val, BugsTraceRecord.TableUtils.FixedByColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="FixedBy"/> field.
	/// </summary>
	public void SetFixedByFieldValue(double val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.FixedByColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="FixedBy"/> field.
	/// </summary>
	public void SetFixedByFieldValue(decimal val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.FixedByColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="FixedBy"/> field.
	/// </summary>
	public void SetFixedByFieldValue(long val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.FixedByColumn);
	}
	#endregion
	#region BugDescription
	/// <summary>
	/// Gets the value of the <see cref="BugDescription"/> field.
	/// </summary>
	public ColumnValue GetBugDescriptionValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.BugDescriptionColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="BugDescription"/> field,
	/// as a <see cref="System.String"/> value.
	/// This method will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string GetBugDescriptionFieldValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.BugDescriptionColumn).ToString());
	}

	/// <summary>
	/// Sets the value of the <see cref="BugDescription"/> field.
	/// </summary>
	public void SetBugDescriptionFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.BugDescriptionColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="BugDescription"/> field.
	/// </summary>
	public void SetBugDescriptionFieldValue(string val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.BugDescriptionColumn);
	}
	#endregion
	#region Enviroment
	/// <summary>
	/// Gets the value of the <see cref="Enviroment"/> field.
	/// </summary>
	public ColumnValue GetEnviromentValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.EnviromentColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="Enviroment"/> field,
	/// as a <see cref="System.String"/> value.
	/// This method will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string GetEnviromentFieldValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.EnviromentColumn).ToString());
	}

	/// <summary>
	/// Sets the value of the <see cref="Enviroment"/> field.
	/// </summary>
	public void SetEnviromentFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.EnviromentColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="Enviroment"/> field.
	/// </summary>
	public void SetEnviromentFieldValue(string val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.EnviromentColumn);
	}
	#endregion
	#region StepsToReproduce
	/// <summary>
	/// Gets the value of the <see cref="StepsToReproduce"/> field.
	/// </summary>
	public ColumnValue GetStepsToReproduceValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.StepsToReproduceColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="StepsToReproduce"/> field,
	/// as a <see cref="System.String"/> value.
	/// This method will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string GetStepsToReproduceFieldValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.StepsToReproduceColumn).ToString());
	}

	/// <summary>
	/// Sets the value of the <see cref="StepsToReproduce"/> field.
	/// </summary>
	public void SetStepsToReproduceFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.StepsToReproduceColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="StepsToReproduce"/> field.
	/// </summary>
	public void SetStepsToReproduceFieldValue(string val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.StepsToReproduceColumn);
	}
	#endregion
	#region Note
	/// <summary>
	/// Gets the value of the <see cref="Note"/> field.
	/// </summary>
	public ColumnValue GetNoteValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.NoteColumn));
	}

	/// <summary>
	/// Gets the value of the <see cref="Note"/> field,
	/// as a <see cref="System.String"/> value.
	/// This method will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string GetNoteFieldValue() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.NoteColumn).ToString());
	}

	/// <summary>
	/// Sets the value of the <see cref="Note"/> field.
	/// </summary>
	public void SetNoteFieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.NoteColumn);
	}

	/// <summary>
	/// Sets the value of the <see cref="Note"/> field.
	/// </summary>
	public void SetNoteFieldValue(string val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.NoteColumn);
	}
	#endregion
	#region UserId0
	/// <summary>
	/// Gets the value of the <see cref="UserId0"/> field.
	/// </summary>
	public ColumnValue GetUserId0Value() 
	{
		return (GetValue(BugsTraceRecord.TableUtils.UserId0Column));
	}

	/// <summary>
	/// Gets the value of the <see cref="UserId0"/> field,
	/// as an <see cref="System.Int32"/> value.
	/// This method will never return null.
	/// </summary>
	public int GetUserId0FieldValue() 
	{
		// UserId0 follows the same int conversion as the other id fields; a null is detected only
		// through UserId0Specified.
		return (GetValue(BugsTraceRecord.TableUtils.UserId0Column).ToInt32());
	}

	/// <summary>
	/// Sets the value of the <see cref="UserId0"/> field.
	/// </summary>
	public void SetUserId0FieldValue(ColumnValue val) 
	{
		SetValue(val, BugsTraceRecord.TableUtils.UserId0Column);
	}

	/// <summary>
	/// Sets the value of the <see cref="UserId0"/> field.
	/// </summary>
	public void SetUserId0FieldValue(string val) 
	{
		// Text goes through SetString so the base record parses it into the integer column.
		SetString(val, BugsTraceRecord.TableUtils.UserId0Column);
	}

	/// <summary>
	/// Sets the value of the <see cref="UserId0"/> field.
	/// </summary>
	public void SetUserId0FieldValue(double val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.UserId0Column);
	}

	/// <summary>
	/// Sets the value of the <see cref="UserId0"/> field.
	/// </summary>
	public void SetUserId0FieldValue(decimal val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.UserId0Column);
	}

	/// <summary>
	/// Sets the value of the <see cref="UserId0"/> field.
	/// </summary>
	public void SetUserId0FieldValue(long val) 
	{
		ColumnValue columnVal ;
		columnVal = new ColumnValue(val);
		SetValue(columnVal, BugsTraceRecord.TableUtils.UserId0Column);
	}
	#endregion
	#endregion


	#region Value Properties


	#region BugID
	/// <summary>
	/// Gets or sets the value of the &quot;BugID&quot; field.
	/// This property will never return null.
	/// </summary>
	public int BugID
	{
		get
		{
			// The property and GetBugIDFieldValue read the same column the same way, so either one
			// may be used.
			return (GetValue(BugsTraceRecord.TableUtils.BugIDColumn).ToInt32()); 
		}
		set
		{
			// Assigning BugID changes the primary key value held in this record.
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.BugIDColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="BugID">BugID</see> field is specified.
	/// </summary>
	public bool BugIDSpecified 
	{
		get
		{
			// Both checks are needed: GetValue may hand back no ColumnValue at all, or one that
			// holds a database null, and both count as not specified.
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.BugIDColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="BugID">BugID</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string BugIDDefault 
	{
		get
		{
			// This is the column's schema default as text, not the record's current value, and it
			// may be null when the column has no default.
			return BugsTraceRecord.TableUtils.BugIDColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region Data0
	/// <summary>
	/// Gets or sets the value of the &quot;Data0&quot; field.
	/// This property will never return null.
	/// </summary>
	public System.DateTime Data0
	{
		get
		{
			// Reading Data0 when it is null still gives a DateTime, so Data0Specified is the only
			// way to see that nothing was stored.
			return (GetValue(BugsTraceRecord.TableUtils.Data0Column).ToDateTime()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.Data0Column);
		}
	}
	/// <summary>
	/// True if the <see cref="Data0">Data0</see> field is specified.
	/// </summary>
	public bool Data0Specified 
	{
		get
		{
			// The same null-or-IsNull test is used for every field, so "specified" means a
			// non-null value is present, whether or not it was ever saved.
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.Data0Column);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="Data0">Data0</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string Data0Default 
	{
		get
		{
			return BugsTraceRecord.TableUtils.Data0Column.DefaultValue; 
		}
	}
	#endregion
	
	#region Priority
	/// <summary>
	/// Gets or sets the value of the &quot;Priority&quot; field.
	/// This property will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string Priority
	{
		get
		{
			// The string properties never return null, so an empty or default string may stand for
			// a null column; PrioritySpecified tells the two apart.
			return (GetValue(BugsTraceRecord.TableUtils.PriorityColumn).ToString()); 
		}
		set
		{
			ColumnValue columnVal; 
			// Assigning null builds a ColumnValue from null; how it is stored depends on
			// ColumnValue and SetValue.
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.PriorityColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="Priority">Priority</see> field is specified.
	/// </summary>
	public bool PrioritySpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.PriorityColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="Priority">Priority</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string PriorityDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.PriorityColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region Status
	/// <summary>
	/// Gets or sets the value of the &quot;Status&quot; field.
	/// This property will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string Status
	{
		get
		{
			return (GetValue(BugsTraceRecord.TableUtils.StatusColumn).ToString()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.StatusColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="Status">Status</see> field is specified.
	/// </summary>
	public bool StatusSpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.StatusColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="Status">Status</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string StatusDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.StatusColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region AssignedTo
	/// <summary>
	/// Gets or sets the value of the &quot;AssignedTo&quot; field.
	/// This property will never return null.
	/// </summary>
	public int AssignedTo
	{
		get
		{
			// Reads the same Int32 conversion as GetAssignedToFieldValue; unassigned and zero are
			// told apart only through AssignedToSpecified.
			return (GetValue(BugsTraceRecord.TableUtils.AssignedToColumn).ToInt32()); 
		}
		set
		{
			// The int setter is the narrowest path, and any value it writes survives the int
			// getter unchanged.
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.AssignedToColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="AssignedTo">AssignedTo</see> field is specified.
	/// </summary>
	public bool AssignedToSpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.AssignedToColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="AssignedTo">AssignedTo</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string AssignedToDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.AssignedToColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region FixedBy
	/// <summary>
	/// Gets or sets the value of the &quot;FixedBy&quot; field.
	/// This property will never return null.
	/// </summary>
	public int FixedBy
	{
		get
		{
			// A null FixedBy reads back as an int, so check FixedBySpecified before treating the
			// result as a user id.
			return (GetValue(BugsTraceRecord.TableUtils.FixedByColumn).ToInt32()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.FixedByColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="FixedBy">FixedBy</see> field is specified.
	/// </summary>
	public bool FixedBySpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.FixedByColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="FixedBy">FixedBy</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string FixedByDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.FixedByColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region BugDescription
	/// <summary>
	/// Gets or sets the value of the &quot;BugDescription&quot; field.
	/// This property will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string BugDescription
	{
		get
		{
			// Never null; a missing description reads back as the string form of an empty column
			// value.
			return (GetValue(BugsTraceRecord.TableUtils.BugDescriptionColumn).ToString()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.BugDescriptionColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="BugDescription">BugDescription</see> field is specified.
	/// </summary>
	public bool BugDescriptionSpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.BugDescriptionColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="BugDescription">BugDescription</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string BugDescriptionDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.BugDescriptionColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region Enviroment
	/// <summary>
	/// Gets or sets the value of the &quot;Enviroment&quot; field.
	/// This property will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string Enviroment
	{
		get
		{
			// The field keeps the column's spelling "Enviroment"; renaming it here would no longer
			// match the column in BugsTraceTable.
			return (GetValue(BugsTraceRecord.TableUtils.EnviromentColumn).ToString()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.EnviromentColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="Enviroment">Enviroment</see> field is specified.
	/// </summary>
	public bool EnviromentSpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.EnviromentColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="Enviroment">Enviroment</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string EnviromentDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.EnviromentColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region StepsToReproduce
	/// <summary>
	/// Gets or sets the value of the &quot;StepsToReproduce&quot; field.
	/// This property will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string StepsToReproduce
	{
		get
		{
			// Multi-line text is returned as stored, with no trimming or line-ending changes in
			// this layer.
			return (GetValue(BugsTraceRecord.TableUtils.StepsToReproduceColumn).ToString()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.StepsToReproduceColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="StepsToReproduce">StepsToReproduce</see> field is specified.
	/// </summary>
	public bool StepsToReproduceSpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.StepsToReproduceColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="StepsToReproduce">StepsToReproduce</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string StepsToReproduceDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.StepsToReproduceColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region Note
	/// <summary>
	/// Gets or sets the value of the &quot;Note&quot; field.
	/// This property will never return <c>null</c>, instead returning the default value for the field.
	/// </summary>
	public string Note
	{
		get
		{
			// Returns the string form of the column value, so an unset Note cannot be told apart
			// from empty text without NoteSpecified.
			return (GetValue(BugsTraceRecord.TableUtils.NoteColumn).ToString()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.NoteColumn);
		}
	}
	/// <summary>
	/// True if the <see cref="Note">Note</see> field is specified.
	/// </summary>
	public bool NoteSpecified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.NoteColumn);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="Note">Note</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string NoteDefault 
	{
		get
		{
			return BugsTraceRecord.TableUtils.NoteColumn.DefaultValue; 
		}
	}
	#endregion
	
	#region UserId0
	/// <summary>
	/// Gets or sets the value of the &quot;UserId0&quot; field.
	/// This property will never return null.
	/// </summary>
	public int UserId0
	{
		get
		{
			// Reads the user id with the same Int32 conversion used for AssignedTo and FixedBy.
			return (GetValue(BugsTraceRecord.TableUtils.UserId0Column).ToInt32()); 
		}
		set
		{
			ColumnValue columnVal; 
			columnVal = new ColumnValue(value);
			SetValue(columnVal, BugsTraceRecord.TableUtils.UserId0Column);
		}
	}
	/// <summary>
	/// True if the <see cref="UserId0">UserId0</see> field is specified.
	/// </summary>
	public bool UserId0Specified 
	{
		get
		{
			ColumnValue columnVal = this.GetValue(BugsTraceRecord.TableUtils.UserId0Column);
			if (columnVal == null || columnVal.IsNull)
			{
				return false;
			}
			return true; 
		}
	}
	/// <summary>
	/// Gets the default value for the <see cref="UserId0">UserId0</see> field.
	/// May return <c>null</c>.
	/// </summary>
	public  string UserId0Default 
	{
		get
		{
			return BugsTraceRecord.TableUtils.UserId0Column.DefaultValue; 
		}
	}
	#endregion
	#endregion
}
}
