using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

using velnelio.Data;

namespace velnelio.Business
{
  /// <summary>
	/// The generated superclass for the <see cref="BugsSummaryRecord"></see> class.
	/// Provides access to the schema information and record data of a database table or view.
	/// </summary>
	/// <remarks>
	/// This class is not intended to be instantiated directly. To obtain an instance of this class, 
	/// use the methods of the <see cref="BugsSummaryTable"/> class.
	/// </remarks>
	/// <seealso cref="BugsSummaryTable" />
	/// <seealso cref="BugsSummaryRecord" />
	
  public class BaseBugsSummaryRecord : PrimaryKeyRecord
	{
		
    /// <summary>
    /// One shared table descriptor for every record of this view; all column lookups below go
    /// through it, so renaming a column here changes every accessor at once.
    /// </summary>
    public static readonly BugsSummaryTable TableUtils = BugsSummaryTable.Instance;

		
    /// <summary>
    /// TableUtils is handed to the base so every accessor in this class resolves columns against
    /// the same shared BugsSummaryTable instance; a record built here cannot be pointed at another
    /// table.
    /// </summary>
    protected BaseBugsSummaryRecord() : base(TableUtils)
		{
		}

		/// <summary>
		/// Builds this typed record over an existing PrimaryKeyRecord, pairing it with the same
		/// TableUtils so its values are read through the bug-summary column definitions.
		/// </summary>
		protected BaseBugsSummaryRecord(PrimaryKeyRecord record) : base(record, TableUtils)
		{
		}


		// Field Accessors

		public  int BugId
		{
			get
			{
				// ToInt32 is called on whatever GetValue returns, with no null check first, so
				// check BugIdSpecified before reading an id that may be unset.
				return GetValue(TableUtils.BugIdColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.BugIdColumn);
			}
		}
		
		/// <summary>
		/// Returns the raw ColumnValue instead of a converted int, so callers can inspect IsNull
		/// themselves rather than rely on the conversion in BugId.
		/// </summary>
		public ColumnValue GetBugIdValue()
		{
			return GetValue(TableUtils.BugIdColumn);
		}	

		public int GetBugIdFieldValue()
		{
			return GetValue(TableUtils.BugIdColumn).ToInt32();
		}	

		/// <summary>
		/// Determines if the BugId field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool BugIdSpecified
		{
			get
			{
				// The field counts as specified only when a ColumnValue exists and is not a
				// database null; either condition alone is not enough.
				ColumnValue cv = GetValue(TableUtils.BugIdColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		/// <summary>
		/// The default comes from the column definition as a string, not as an int, so callers must
		/// convert it themselves before comparing with BugId.
		/// </summary>
		public string BugIdDefault
		{
		  get
		  {
		    return TableUtils.BugIdColumn.DefaultValue;
		  }
		}
		public  System.DateTime Date0
		{
			get
			{
				// Converts through ToDateTime with no null check; test Date0Specified first,
				// because a date that was never set has no DateTime to return.
				return GetValue(TableUtils.Date0Column).ToDateTime();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.Date0Column);
			}
		}
		
		public ColumnValue GetDate0Value()
		{
			return GetValue(TableUtils.Date0Column);
		}	

		public System.DateTime GetDate0FieldValue()
		{
			return GetValue(TableUtils.Date0Column).ToDateTime();
		}	

		/// <summary>
		/// Stores the ColumnValue as given, which is the way to write a null or an already
		/// converted value into Date0.
		/// </summary>
		public void SetDate0FieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.Date0Column);
		}

		/// <summary>
		/// The string overload goes through SetString rather than building a ColumnValue, leaving
		/// the text-to-date conversion to the base record.
		/// </summary>
		public void SetDate0FieldValue(string val)
		{
			SetString(val, TableUtils.Date0Column);
		}

		public void SetDate0FieldValue(System.DateTime val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.Date0Column);
		}

		/// <summary>
		/// Determines if the Date0 field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool Date0Specified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.Date0Column);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string Date0Default
		{
		  get
		  {
		    return TableUtils.Date0Column.DefaultValue;
		  }
		}
		/// <summary>
		/// UserId0 keeps the odd name as it stands; like the other id fields it is read as an int
		/// and written through ColumnValue.
		/// </summary>
		public  int UserId0
		{
			get
			{
				return GetValue(TableUtils.UserId0Column).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.UserId0Column);
			}
		}
		
		public ColumnValue GetUserId0Value()
		{
			return GetValue(TableUtils.UserId0Column);
		}	

		public int GetUserId0FieldValue()
		{
			return GetValue(TableUtils.UserId0Column).ToInt32();
		}	

		public void SetUserId0FieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.UserId0Column);
		}

		/// <summary>
		/// Text is passed to SetString, so parsing the number is left to the base record rather
		/// than done here.
		/// </summary>
		public void SetUserId0FieldValue(string val)
		{
			SetString(val, TableUtils.UserId0Column);
		}

		/// <summary>
		/// The double, decimal and long overloads wrap the value as given without narrowing it to
		/// int; values are converted only when read back through ToInt32.
		/// </summary>
		public void SetUserId0FieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.UserId0Column);
		}

		public void SetUserId0FieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.UserId0Column);
		}

		public void SetUserId0FieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.UserId0Column);
		}

		/// <summary>
		/// Determines if the UserId0 field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool UserId0Specified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.UserId0Column);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string UserId0Default
		{
		  get
		  {
		    return TableUtils.UserId0Column.DefaultValue;
		  }
		}
		/// <summary>
		/// Same int pattern as BugId: the getter converts with no null check, so
		/// PriorityIDSpecified should guard reads of a possibly unset priority.
		/// </summary>
		public  int PriorityID
		{
			get
			{
				return GetValue(TableUtils.PriorityIDColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.PriorityIDColumn);
			}
		}
		
		public ColumnValue GetPriorityIDValue()
		{
			return GetValue(TableUtils.PriorityIDColumn);
		}	

		public int GetPriorityIDFieldValue()
		{
			return GetValue(TableUtils.PriorityIDColumn).ToInt32();
		}	

		public void SetPriorityIDFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.PriorityIDColumn);
		}

		/// <summary>
		/// SetString leaves the parsing to the base record; nothing in this class checks that the
		/// text holds a number.
		/// </summary>
		public void SetPriorityIDFieldValue(string val)
		{
			SetString(val, TableUtils.PriorityIDColumn);
		}

		public void SetPriorityIDFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.PriorityIDColumn);
		}


		public void SetPriorityIDFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.PriorityIDColumn);
		}

		public void SetPriorityIDFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.PriorityIDColumn);
		}

		/// <summary>
		/// Determines if the PriorityID field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool PriorityIDSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.PriorityIDColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string PriorityIDDefault
		{
		  get
		  {
		    return TableUtils.PriorityIDColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// StatusID follows the same int pattern; reading it while unset goes straight to ToInt32
		/// on the stored value.
		/// </summary>
		public  int StatusID
		{
			get
			{
				return GetValue(TableUtils.StatusIDColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.StatusIDColumn);
			}
		}
		
		public ColumnValue GetStatusIDValue()
		{
			return GetValue(TableUtils.StatusIDColumn);
		}	

		public int GetStatusIDFieldValue()
		{
			return GetValue(TableUtils.StatusIDColumn).ToInt32();
		}	

		public void SetStatusIDFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.StatusIDColumn);
		}

		public void SetStatusIDFieldValue(string val)
		{
			SetString(val, TableUtils.StatusIDColumn);
		}

		public void SetStatusIDFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.StatusIDColumn);
		}


		public void SetStatusIDFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.StatusIDColumn);
		}

		public void SetStatusIDFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.StatusIDColumn);
		}

		/// <summary>
		/// Determines if the StatusID field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool StatusIDSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.StatusIDColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string StatusIDDefault
		{
		  get
		  {
		    return TableUtils.StatusIDColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// Assigned and FixedBy are plain ints here; nothing in this class relates them to UserId0
		/// or checks them against any user list.
		/// </summary>
		public  int Assigned
		{
			get
			{
				return GetValue(TableUtils.AssignedColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.AssignedColumn);
			}
		}
		
		public ColumnValue GetAssignedValue()
		{
			return GetValue(TableUtils.AssignedColumn);
		}	

		public int GetAssignedFieldValue()
		{
			return GetValue(TableUtils.AssignedColumn).ToInt32();
		}	

		public void SetAssignedFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.AssignedColumn);
		}

		public void SetAssignedFieldValue(string val)
		{
			SetString(val, TableUtils.AssignedColumn);
		}

		public void SetAssignedFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.AssignedColumn);
		}


		public void SetAssignedFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.AssignedColumn);
		}

		public void SetAssignedFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.AssignedColumn);
		}

		/// <summary>
		/// Determines if the Assigned field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool AssignedSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.AssignedColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string AssignedDefault
		{
		  get
		  {
		    return TableUtils.AssignedColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// FixedBy uses the same accessors as Assigned, so the same Specified check applies before
		/// reading it.
		/// </summary>
		public  int FixedBy
		{
			get
			{
				return GetValue(TableUtils.FixedByColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.FixedByColumn);
			}
		}
		
		public ColumnValue GetFixedByValue()
		{
			return GetValue(TableUtils.FixedByColumn);
		}	

		public int GetFixedByFieldValue()
		{
			return GetValue(TableUtils.FixedByColumn).ToInt32();
		}	

		public void SetFixedByFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.FixedByColumn);
		}

		public void SetFixedByFieldValue(string val)
		{
			SetString(val, TableUtils.FixedByColumn);
		}

		public void SetFixedByFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.FixedByColumn);
		}


		public void SetFixedByFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.FixedByColumn);
		}

		public void SetFixedByFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.FixedByColumn);
		}

		/// <summary>
		/// Determines if the FixedBy field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool FixedBySpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.FixedByColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string FixedByDefault
		{
		  get
		  {
		    return TableUtils.FixedByColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// Text fields use ToString on the stored value; unlike the int getters there is no numeric
		/// conversion that could fail on bad data.
		/// </summary>
		public  string Description
		{
			get
			{
				return GetValue(TableUtils.DescriptionColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.DescriptionColumn);
			}
		}
		
		public ColumnValue GetDescriptionValue()
		{
			return GetValue(TableUtils.DescriptionColumn);
		}	

		public string GetDescriptionFieldValue()
		{
			return GetValue(TableUtils.DescriptionColumn).ToString();
		}	

		public void SetDescriptionFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.DescriptionColumn);
		}

		/// <summary>
		/// Unlike the numeric string setters, this builds a ColumnValue directly instead of calling
		/// SetString, so the text is stored without parsing.
		/// </summary>
		public void SetDescriptionFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.DescriptionColumn);
		}

		/// <summary>
		/// Determines if the Description field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool DescriptionSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.DescriptionColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string DescriptionDefault
		{
		  get
		  {
		    return TableUtils.DescriptionColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// Environment, StepsToReproduce and Note share Description's pattern: ToString on read, a
		/// direct ColumnValue on write.
		/// </summary>
		public  string Environment
		{
			get
			{
				return GetValue(TableUtils.EnvironmentColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.EnvironmentColumn);
			}
		}
		
		public ColumnValue GetEnvironmentValue()
		{
			return GetValue(TableUtils.EnvironmentColumn);
		}	

		public string GetEnvironmentFieldValue()
		{
			return GetValue(TableUtils.EnvironmentColumn).ToString();
		}	

		public void SetEnvironmentFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.EnvironmentColumn);
		}

		public void SetEnvironmentFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.EnvironmentColumn);
		}

		/// <summary>
		/// Determines if the Environment field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool EnvironmentSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.EnvironmentColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string EnvironmentDefault
		{
		  get
		  {
		    return TableUtils.EnvironmentColumn.DefaultValue;
		  }
		}
		public  string StepsToReproduce
		{
			get
			{
				return GetValue(TableUtils.StepsToReproduceColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.StepsToReproduceColumn);
			}
		}
		
		public ColumnValue GetStepsToReproduceValue()
		{
			return GetValue(TableUtils.StepsToReproduceColumn);
		}	

		public string GetStepsToReproduceFieldValue()
		{
			return GetValue(TableUtils.StepsToReproduceColumn).ToString();
		}	

		public void SetStepsToReproduceFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.StepsToReproduceColumn);
		}

		/// <summary>
		/// The string is wrapped as is; its length is not checked here against the column size.
		/// </summary>
		public void SetStepsToReproduceFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.StepsToReproduceColumn);
		}

		/// <summary>
		/// Determines if the StepsToReproduce field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool StepsToReproduceSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.StepsToReproduceColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string StepsToReproduceDefault
		{
		  get
		  {
		    return TableUtils.StepsToReproduceColumn.DefaultValue;
		  }
		}
		public  string Note
		{
			get
			{
				return GetValue(TableUtils.NoteColumn).ToString();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.NoteColumn);
			}
		}
		
		public ColumnValue GetNoteValue()
		{
			return GetValue(TableUtils.NoteColumn);
		}	

		public string GetNoteFieldValue()
		{
			return GetValue(TableUtils.NoteColumn).ToString();
		}	

		public void SetNoteFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.NoteColumn);
		}

		public void SetNoteFieldValue(string val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.NoteColumn);
		}

		/// <summary>
		/// Determines if the Note field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool NoteSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.NoteColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string NoteDefault
		{
		  get
		  {
		    return TableUtils.NoteColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// Binary data is read with ToBinary and written as a whole byte array; there is no partial
		/// or streamed access to the attachment.
		/// </summary>
		public  byte[] ImageAttachment
		{
			get
			{
				return GetValue(TableUtils.ImageAttachmentColumn).ToBinary();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.ImageAttachmentColumn);
			}
		}
		
		public ColumnValue GetImageAttachmentValue()
		{
			return GetValue(TableUtils.ImageAttachmentColumn);
		}	

		public byte[] GetImageAttachmentFieldValue()
		{
			return GetValue(TableUtils.ImageAttachmentColumn).ToBinary();
		}	

		public void SetImageAttachmentFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.ImageAttachmentColumn);
		}

		/// <summary>
		/// This overload sends text through SetString into the binary column, so any conversion to
		/// bytes happens in the base record, not here.
		/// </summary>
		public void SetImageAttachmentFieldValue(string val)
		{
			SetString(val, TableUtils.ImageAttachmentColumn);
		}

		/// <summary>
		/// The array is wrapped in a ColumnValue for storage; passing null gives the constructor a
		/// null array, and ImageAttachmentSpecified reads the result through IsNull.
		/// </summary>
		public void SetImageAttachmentFieldValue(byte[] val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.ImageAttachmentColumn);
		}

		/// <summary>
		/// Determines if the ImageAttachment field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool ImageAttachmentSpecified
		{
			get
			{
				// The attachment counts as specified only when a ColumnValue exists and it is not
				// a database null.
				ColumnValue cv = GetValue(TableUtils.ImageAttachmentColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string ImageAttachmentDefault
		{
		  get
		  {
		    return TableUtils.ImageAttachmentColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// TaskID and TestCaseID use the same int pattern; neither is validated here against any
		/// task or test case.
		/// </summary>
		public  int TaskID
		{
			get
			{
				return GetValue(TableUtils.TaskIDColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.TaskIDColumn);
			}
		}
		
		public ColumnValue GetTaskIDValue()
		{
			return GetValue(TableUtils.TaskIDColumn);
		}	

		public int GetTaskIDFieldValue()
		{
			return GetValue(TableUtils.TaskIDColumn).ToInt32();
		}	

		public void SetTaskIDFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.TaskIDColumn);
		}

		/// <summary>
		/// As with the other ids, a string goes through SetString and the numeric overloads keep
		/// their own type until read back.
		/// </summary>
		public void SetTaskIDFieldValue(string val)
		{
			SetString(val, TableUtils.TaskIDColumn);
		}

		public void SetTaskIDFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.TaskIDColumn);
		}


		public void SetTaskIDFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.TaskIDColumn);
		}

		public void SetTaskIDFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.TaskIDColumn);
		}

		/// <summary>
		/// Determines if the TaskID field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool TaskIDSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.TaskIDColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		public string TaskIDDefault
		{
		  get
		  {
		    return TableUtils.TaskIDColumn.DefaultValue;
		  }
		}
		/// <summary>
		/// TestCaseID read while unset goes straight to ToInt32, so callers should test
		/// TestCaseIDSpecified first.
		/// </summary>
		public  int TestCaseID
		{
			get
			{
				return GetValue(TableUtils.TestCaseIDColumn).ToInt32();
			}
			set
			{
				ColumnValue cv = new ColumnValue(value);
				SetValue(cv, TableUtils.TestCaseIDColumn);
			}
		}
		
		public ColumnValue GetTestCaseIDValue()
		{
			return GetValue(TableUtils.TestCaseIDColumn);
		}	

		public int GetTestCaseIDFieldValue()
		{
			return GetValue(TableUtils.TestCaseIDColumn).ToInt32();
		}	

		public void SetTestCaseIDFieldValue(ColumnValue val)
		{
			SetValue(val, TableUtils.TestCaseIDColumn);
		}

		public void SetTestCaseIDFieldValue(string val)
		{
			SetString(val, TableUtils.TestCaseIDColumn);
		}

		public void SetTestCaseIDFieldValue(double val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.TestCaseIDColumn);
		}


		public void SetTestCaseIDFieldValue(decimal val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.TestCaseIDColumn);
		}

		public void SetTestCaseIDFieldValue(long val)
		{
			ColumnValue cv = new ColumnValue(val);
				SetValue(cv, TableUtils.TestCaseIDColumn);
		}

		/// <summary>
		/// Determines if the TestCaseID field has been set or specified for this record.
		/// Unspecified fields cannot be referenced. Retrieving the value of an unspecified field will throw an exception.
		/// </summary>
		public bool TestCaseIDSpecified
		{
			get
			{
				ColumnValue cv = GetValue(TableUtils.TestCaseIDColumn);
				if(cv != null && !cv.IsNull)
					return true;
				return false;
				
			}
		}

		/// <summary>
		/// All Default properties return the column's declared default as text; they never read the
		/// current value of this record.
		/// </summary>
		public string TestCaseIDDefault
		{
		  get
		  {
		    return TableUtils.TestCaseIDColumn.DefaultValue;
		  }
		}
	}
	
}
