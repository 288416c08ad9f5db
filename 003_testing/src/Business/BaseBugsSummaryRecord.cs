#region Imports

using System;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

using testing.Business;

#endregion

namespace testing.Business
{
  /// <summary>
  /// The generated superclass for the <see cref="BugsSummaryRecord"></see> class.
  /// </summary>
  /// <remarks>
  /// This class is not intended to be instantiated directly.  To obtain an instance of this class, 
  /// use the methods of the <see cref="BugsSummaryRecord"></see> class.
  /// </remarks>
  /// <see cref="BugsSummaryRecord"></see>
  public class BaseBugsSummaryRecord : PrimaryKeyRecord
  {
  
    /// <summary>
    /// Single shared descriptor for the BugsSummary table. Every accessor in this class looks up
    /// its column here, and both constructors hand it to the base record.
    /// </summary>
    public static readonly BugsSummaryTable TableUtils = BugsSummaryTable.Instance;

    /// <summary>
    /// Protected so that records are created through BugsSummaryRecord, whose public constructor
    /// calls this one.
    /// </summary>
    protected BaseBugsSummaryRecord() : base(TableUtils)
    {
    }
  
    /// <summary>
    /// Builds a record for the same table from an existing PrimaryKeyRecord. BugsSummaryRecord
    /// declares only a parameterless constructor, so only a subclass can reach this overload.
    /// </summary>
    protected BaseBugsSummaryRecord(PrimaryKeyRecord record) : base(record, TableUtils)
    {
    }
  
      
    ///<summary>
    /// This method retrieves the value of the "BugId" field.
    /// </summary>
    public ColumnValue GetBugIdValue()
    {
      // Returns the raw ColumnValue, which can represent a null column. Prefer it over
      // GetBugIdFieldValue when a missing value must be detected.
      return GetValue(TableUtils.BugIdColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "BugId" field as an Int32.
    /// </summary>
    public Int32 GetBugIdFieldValue()
    {
      // An Int32 cannot represent a null column, so check BugIdSpecified first when the field may
      // be empty.
      return GetValue(TableUtils.BugIdColumn).ToInt32();
    }
      
    ///<summary>
    /// This method sets the value of the "Date0" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetDate0FieldValue(ColumnValue val)
    {
      // Date0 can be written through ColumnValue, string or DateTime. BugId, by contrast, has no
      // SetBugIdFieldValue methods and is written only through the BugId property.
      SetValue(val, TableUtils.Date0Column);
    }

      
    ///<summary>
    /// This methods sets the value of the "Date0" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetDate0FieldValue(string val)
    {
      // The string goes to SetString to be parsed, not stored as text, so it must be in a form the
      // date column can read.
      SetString(val, TableUtils.Date0Column);    
    }


    /// <summary>
    /// This method sets the value of the "Date0" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetDate0FieldValue(System.DateTime val)
    {
      // Read back through ToDateTime by GetDate0FieldValue and the Date0 property.
      ColumnValue cVal = new ColumnValue(val );

       SetValue(cVal, TableUtils.Date0Column);
    }
    
      



      
    ///<summary>
    /// This method retrieves the value of the "Date0" field.
    /// </summary>
    public ColumnValue GetDate0Value()
    {
      return GetValue(TableUtils.Date0Column);
    }

    ///<summary>
    /// This method retrieves the value of the "Date0" field as an DateTime.
    /// </summary>
    public System.DateTime GetDate0FieldValue()
    {
      // A DateTime cannot represent a null column, so check Date0Specified first when the field
      // may be empty.
      return GetValue(TableUtils.Date0Column).ToDateTime();
    }
      
    ///<summary>
    /// This method sets the value of the "UserId0" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetUserId0FieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.UserId0Column);
    }

      
    ///<summary>
    /// This methods sets the value of the "UserId0" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetUserId0FieldValue(string val)
    {
      // Parsed by SetString, so the text must hold a value of the column's numeric type.
      SetString(val, TableUtils.UserId0Column);    
    }


    /// <summary>
    /// This method sets the value of the "UserId0" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetUserId0FieldValue(double val)
    {
      // Every read of UserId0 goes through ToInt32, so a double with a fraction cannot come back
      // as written. For example, 3.5 is not an Int32.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.UserId0Column);
    }

    /// <summary>
    /// This method sets the value of the "UserId0" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetUserId0FieldValue(decimal val)
    {
      // Same limit as the double overload: only whole values within Int32 range can be read back
      // unchanged.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.UserId0Column);
    }

    /// <summary>
    /// This method sets the value of the "UserId0" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetUserId0FieldValue(long val)
    {
      // A long above 2147483647 (Int32.MaxValue) is accepted here, but GetUserId0FieldValue cannot
      // return it unchanged.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.UserId0Column);
    }
      



      
    ///<summary>
    /// This method retrieves the value of the "UserId0" field.
    /// </summary>
    public ColumnValue GetUserId0Value()
    {
      return GetValue(TableUtils.UserId0Column);
    }

    ///<summary>
    /// This method retrieves the value of the "UserId0" field as an Int32.
    /// </summary>
    public Int32 GetUserId0FieldValue()
    {
      // An Int32 cannot represent a null column, so check UserId0Specified first when the field
      // may be empty.
      return GetValue(TableUtils.UserId0Column).ToInt32();
    }
      
    ///<summary>
    /// This method sets the value of the "PriorityID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetPriorityIDFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.PriorityIDColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "PriorityID" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetPriorityIDFieldValue(string val)
    {
      // Parsed by SetString, like the other numeric string setters.
      SetString(val, TableUtils.PriorityIDColumn);    
    }


    /// <summary>
    /// This method sets the value of the "PriorityID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetPriorityIDFieldValue(double val)
    {
      // As with UserId0, the double, decimal and long overloads accept values that the Int32
      // getter cannot return unchanged, such as 3.5 or 3000000000.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.PriorityIDColumn);
    }

    /// <summary>
    /// This method sets the value of the "PriorityID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetPriorityIDFieldValue(decimal val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.PriorityIDColumn);
    }

    /// <summary>
    /// This method sets the value of the "PriorityID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetPriorityIDFieldValue(long val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.PriorityIDColumn);
    }
      



      
    ///<summary>
    /// This method retrieves the value of the "PriorityID" field.
    /// </summary>
    public ColumnValue GetPriorityIDValue()
    {
      return GetValue(TableUtils.PriorityIDColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "PriorityID" field as an Int32.
    /// </summary>
    public Int32 GetPriorityIDFieldValue()
    {
      // An Int32 cannot represent a null column, so check PriorityIDSpecified first.
      return GetValue(TableUtils.PriorityIDColumn).ToInt32();
    }
      
    ///<summary>
    /// This method sets the value of the "StatusID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetStatusIDFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.StatusIDColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "StatusID" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetStatusIDFieldValue(string val)
    {
      SetString(val, TableUtils.StatusIDColumn);    
    }


    /// <summary>
    /// This method sets the value of the "StatusID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetStatusIDFieldValue(double val)
    {
      // The double, decimal and long overloads accept values that GetStatusIDFieldValue, which
      // returns Int32, cannot return unchanged.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.StatusIDColumn);
    }

    /// <summary>
    /// This method sets the value of the "StatusID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetStatusIDFieldValue(decimal val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.StatusIDColumn);
    }

    /// <summary>
    /// This method sets the value of the "StatusID" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetStatusIDFieldValue(long val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.StatusIDColumn);
    }
      



      
    ///<summary>
    /// This method retrieves the value of the "StatusID" field.
    /// </summary>
    public ColumnValue GetStatusIDValue()
    {
      return GetValue(TableUtils.StatusIDColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "StatusID" field as an Int32.
    /// </summary>
    public Int32 GetStatusIDFieldValue()
    {
      // An Int32 cannot represent a null column, so check StatusIDSpecified first.
      return GetValue(TableUtils.StatusIDColumn).ToInt32();
    }
      
    ///<summary>
    /// This method sets the value of the "Assigned" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetAssignedFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.AssignedColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "Assigned" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetAssignedFieldValue(string val)
    {
      SetString(val, TableUtils.AssignedColumn);    
    }


    /// <summary>
    /// This method sets the value of the "Assigned" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetAssignedFieldValue(double val)
    {
      // The double, decimal and long overloads accept values that GetAssignedFieldValue, which
      // returns Int32, cannot return unchanged.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.AssignedColumn);
    }

    /// <summary>
    /// This method sets the value of the "Assigned" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetAssignedFieldValue(decimal val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.AssignedColumn);
    }

    /// <summary>
    /// This method sets the value of the "Assigned" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetAssignedFieldValue(long val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.AssignedColumn);
    }
      



      
    ///<summary>
    /// This method retrieves the value of the "Assigned" field.
    /// </summary>
    public ColumnValue GetAssignedValue()
    {
      return GetValue(TableUtils.AssignedColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "Assigned" field as an Int32.
    /// </summary>
    public Int32 GetAssignedFieldValue()
    {
      // An Int32 cannot represent a null column, so check AssignedSpecified first.
      return GetValue(TableUtils.AssignedColumn).ToInt32();
    }
      
    ///<summary>
    /// This method sets the value of the "FixedBy" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetFixedByFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.FixedByColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "FixedBy" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetFixedByFieldValue(string val)
    {
      SetString(val, TableUtils.FixedByColumn);    
    }


    /// <summary>
    /// This method sets the value of the "FixedBy" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetFixedByFieldValue(double val)
    {
      // The double, decimal and long overloads accept values that GetFixedByFieldValue, which
      // returns Int32, cannot return unchanged.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.FixedByColumn);
    }

    /// <summary>
    /// This method sets the value of the "FixedBy" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetFixedByFieldValue(decimal val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.FixedByColumn);
    }

    /// <summary>
    /// This method sets the value of the "FixedBy" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetFixedByFieldValue(long val)
    {
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.FixedByColumn);
    }
      



      
    ///<summary>
    /// This method retrieves the value of the "FixedBy" field.
    /// </summary>
    public ColumnValue GetFixedByValue()
    {
      return GetValue(TableUtils.FixedByColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "FixedBy" field as an Int32.
    /// </summary>
    public Int32 GetFixedByFieldValue()
    {
      // An Int32 cannot represent a null column, so check FixedBySpecified first.
      return GetValue(TableUtils.FixedByColumn).ToInt32();
    }
      
    ///<summary>
    /// This method sets the value of the "Description" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetDescriptionFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.DescriptionColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "Description" field with a string containing the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetDescriptionFieldValue(string val)
    {
      // Unlike the numeric, date and image string setters, this wraps the string directly in a
      // ColumnValue instead of passing it to SetString for parsing.
      ColumnValue cVal = new ColumnValue(val);
      SetValue(cVal, TableUtils.DescriptionColumn);
    }





      
    ///<summary>
    /// This method retrieves the value of the "Description" field.
    /// </summary>
    public ColumnValue GetDescriptionValue()
    {
      return GetValue(TableUtils.DescriptionColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "Description" field as a String.
    /// </summary>
    public string GetDescriptionFieldValue()
    {
      // Use DescriptionSpecified to tell a null column apart from text; what ToString yields for a
      // null value is decided by ColumnValue.
      return GetValue(TableUtils.DescriptionColumn).ToString();
    }
    
      
    ///<summary>
    /// This method sets the value of the "Environment" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetEnvironmentFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.EnvironmentColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "Environment" field with a string containing the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetEnvironmentFieldValue(string val)
    {
      // Wrapped directly, as in SetDescriptionFieldValue(string), not parsed by SetString.
      ColumnValue cVal = new ColumnValue(val);
      SetValue(cVal, TableUtils.EnvironmentColumn);
    }





      
    ///<summary>
    /// This method retrieves the value of the "Environment" field.
    /// </summary>
    public ColumnValue GetEnvironmentValue()
    {
      return GetValue(TableUtils.EnvironmentColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "Environment" field as a String.
    /// </summary>
    public string GetEnvironmentFieldValue()
    {
      // Use EnvironmentSpecified to tell a null column apart from text.
      return GetValue(TableUtils.EnvironmentColumn).ToString();
    }
    
      
    ///<summary>
    /// This method sets the value of the "StepsToReproduce" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetStepsToReproduceFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.StepsToReproduceColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "StepsToReproduce" field with a string containing the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetStepsToReproduceFieldValue(string val)
    {
      // Wrapped directly, as in SetDescriptionFieldValue(string), not parsed by SetString.
      ColumnValue cVal = new ColumnValue(val);
      SetValue(cVal, TableUtils.StepsToReproduceColumn);
    }





      
    ///<summary>
    /// This method retrieves the value of the "StepsToReproduce" field.
    /// </summary>
    public ColumnValue GetStepsToReproduceValue()
    {
      return GetValue(TableUtils.StepsToReproduceColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "StepsToReproduce" field as a String.
    /// </summary>
    public string GetStepsToReproduceFieldValue()
    {
      // Use StepsToReproduceSpecified to tell a null column apart from text.
      return GetValue(TableUtils.StepsToReproduceColumn).ToString();
    }
    
      
    ///<summary>
    /// This method sets the value of the "Note" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetNoteFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.NoteColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "Note" field with a string containing the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetNoteFieldValue(string val)
    {
      // Wrapped directly, as in SetDescriptionFieldValue(string), not parsed by SetString.
      ColumnValue cVal = new ColumnValue(val);
      SetValue(cVal, TableUtils.NoteColumn);
    }





      
    ///<summary>
    /// This method retrieves the value of the "Note" field.
    /// </summary>
    public ColumnValue GetNoteValue()
    {
      return GetValue(TableUtils.NoteColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "Note" field as a String.
    /// </summary>
    public string GetNoteFieldValue()
    {
      // Use NoteSpecified to tell a null column apart from text.
      return GetValue(TableUtils.NoteColumn).ToString();
    }
    
      
    ///<summary>
    /// This method sets the value of the "ImageAttachment" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetImageAttachmentFieldValue(ColumnValue val)
    {
      SetValue(val, TableUtils.ImageAttachmentColumn);
    }

      
    ///<summary>
    /// This methods sets the value of the "ImageAttachment" field with a string containing the new value.  This 
    /// string will be parsed to extract the new value.
    /// </summary>
    /// <param name="val">A string that contains the new value.</param>
    public void SetImageAttachmentFieldValue(string val)
    {
      // Unlike the text columns, this string goes through SetString and is parsed to extract the
      // value. Raw image bytes belong in the byte[] overload instead.
      SetString(val, TableUtils.ImageAttachmentColumn);    
    }


    /// <summary>
    /// This method sets the value of the "ImageAttachment" field.
    /// </summary>
    /// <param name="val">The new value.</param>
    public void SetImageAttachmentFieldValue(byte[] val)
    {
      // The bytes are wrapped in a ColumnValue and returned through ToBinary by
      // GetImageAttachmentFieldValue and the ImageAttachment property.
      ColumnValue cVal = new ColumnValue(val);

       SetValue(cVal, TableUtils.ImageAttachmentColumn);
    }
      



      
    ///<summary>
    /// This method retrieves the value of the "ImageAttachment" field.
    /// </summary>
    public ColumnValue GetImageAttachmentValue()
    {
      return GetValue(TableUtils.ImageAttachmentColumn);
    }

    ///<summary>
    /// This method retrieves the value of the "ImageAttachment" field as a Byte[].
    /// </summary>
    public byte[] GetImageAttachmentFieldValue()
    {
      // Whether a null column comes back as null or as an empty array is decided by ToBinary;
      // ImageAttachmentSpecified answers that directly.
      return GetValue(TableUtils.ImageAttachmentColumn).ToBinary();
    }
      
        
    /// <summary>
    /// Accesses the underlying value of the "BugId" field.
    /// </summary>
    public Int32 BugId
    {
      get
      {
        return GetValue(TableUtils.BugIdColumn).ToInt32();
      }
      // This setter is the only writer of BugId in this class.
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.BugIdColumn);
      }
    }

      
    /// <summary>
    /// True only when the column holds a non-null value. Both a missing ColumnValue and one flagged
    /// IsNull give false, and every Specified property below applies the same test.
    /// </summary>
    public bool BugIdSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.BugIdColumn);
  
        // The null check comes first so that IsNull is never read on a null reference.
        if ((val != null) && !(val.IsNull))
          return true;
        else 
          return false;
      }
    }
  
    
    /// <summary>
    /// Returns the column's declared DefaultValue as a string. It is neither converted to Int32 nor
    /// applied to the record.
    /// </summary>
    public string BugIdDefault
    {
      get
      {        
        return TableUtils.BugIdColumn.DefaultValue;
      }
    }
    
        
    /// <summary>
    /// Accesses the underlying value of the "Date0" field.
    /// </summary>
    public DateTime Date0
    {
      get
      {
        // A DateTime cannot carry null, so pair this getter with Date0Specified.
        return GetValue(TableUtils.Date0Column).ToDateTime();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.Date0Column);
      }
    }

      
    /// <summary>
    /// Same rule as BugIdSpecified: false for a missing or IsNull value.
    /// </summary>
    public bool Date0Specified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.Date0Column);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
          return false;
      }
    }
  
    
    /// <summary>
    /// Returned as a string, not as a DateTime.
    /// </summary>
    public string Date0Default
    {
      get
      {        
        return TableUtils.Date0Column.DefaultValue;
      }
    }
    
        
    /// <summary>
    /// Accesses the underlying value of the "UserId0" field.
    /// </summary>
    public Int32 UserId0
    {
      get
      {
        // An Int32 cannot carry null, so pair this getter with UserId0Specified.
        return GetValue(TableUtils.UserId0Column).ToInt32();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.UserId0Column);
      }
    }

      
    public bool UserId0Specified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.UserId0Column);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
          return false;
      }
    }
  
    
    /// <summary>
    /// Returned as a string, not converted to Int32.
    /// </summary>
    public string UserId0Default
    {
      get
      {        
        return TableUtils.UserId0Column.DefaultValue;
      }
    }
    
        
    /// <summary>
    /// Accesses the underlying value of the "PriorityID" field.
    /// </summary>
    public Int32 PriorityID
    {
      get
      {
        // An Int32 cannot carry null, so pair this getter with PriorityIDSpecified.
        return GetValue(TableUtils.PriorityIDColumn).ToInt32();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.PriorityIDColumn);
      }
    }

      
    public bool PriorityIDSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.PriorityIDColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    /// Accesses the underlying value of the "StatusID" field.
    /// </summary>
    public Int32 StatusID
    {
      get
      {
        // An Int32 cannot carry null, so pair this getter with StatusIDSpecified.
        return GetValue(TableUtils.StatusIDColumn).ToInt32();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.StatusIDColumn);
      }
    }

      
    public bool StatusIDSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.StatusIDColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    /// Accesses the underlying value of the "Assigned" field.
    /// </summary>
    public Int32 Assigned
    {
      get
      {
        // An Int32 cannot carry null, so pair this getter with AssignedSpecified.
        return GetValue(TableUtils.AssignedColumn).ToInt32();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.AssignedColumn);
      }
    }

      
    public bool AssignedSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.AssignedColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    /// Accesses the underlying value of the "FixedBy" field.
    /// </summary>
    public Int32 FixedBy
    {
      get
      {
        // An Int32 cannot carry null, so pair this getter with FixedBySpecified.
        return GetValue(TableUtils.FixedByColumn).ToInt32();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.FixedByColumn);
      }
    }

      
    public bool FixedBySpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.FixedByColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    /// Accesses the underlying value of the "Description" field.
    /// </summary>
    public String Description
    {
      get
      {
        // Check DescriptionSpecified to tell a null column apart from text.
        return GetValue(TableUtils.DescriptionColumn).ToString();
      }
      set
      {
        // Wrapped directly in a ColumnValue, the same way as SetDescriptionFieldValue(string).
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.DescriptionColumn);
      }
    }

      
    public bool DescriptionSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.DescriptionColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    /// Accesses the underlying value of the "Environment" field.
    /// </summary>
    public String Environment
    {
      get
      {
        // Check EnvironmentSpecified to tell a null column apart from text.
        return GetValue(TableUtils.EnvironmentColumn).ToString();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.EnvironmentColumn);
      }
    }

      
    public bool EnvironmentSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.EnvironmentColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    
        
    /// <summary>
    /// Accesses the underlying value of the "StepsToReproduce" field.
    /// </summary>
    public String StepsToReproduce
    {
      get
      {
        // Check StepsToReproduceSpecified to tell a null column apart from text.
        return GetValue(TableUtils.StepsToReproduceColumn).ToString();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.StepsToReproduceColumn);
      }
    }

      
    public bool StepsToReproduceSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.StepsToReproduceColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    
        
    /// <summary>
    /// Accesses the underlying value of the "Note" field.
    /// </summary>
    public String Note
    {
      get
      {
        // Check NoteSpecified to tell a null column apart from text.
        return GetValue(TableUtils.NoteColumn).ToString();
      }
      set
      {
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.NoteColumn);
      }
    }

      
    public bool NoteSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.NoteColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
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
    /// Accesses the underlying value of the "ImageAttachment" field.
    /// </summary>
    public Byte[] ImageAttachment
    {
      get
      {
        // Check ImageAttachmentSpecified rather than relying on what ToBinary returns for a null
        // column.
        return GetValue(TableUtils.ImageAttachmentColumn).ToBinary();
      }
      set
      {
        // Stores the array the same way as SetImageAttachmentFieldValue(byte[]), not through
        // SetString.
        ColumnValue cVal = new ColumnValue(value);

        SetValue(cVal, TableUtils.ImageAttachmentColumn);
      }
    }

      
    public bool ImageAttachmentSpecified
    {
      get
      {
        ColumnValue val = GetValue(TableUtils.ImageAttachmentColumn);
  
        if ((val != null) && !(val.IsNull))
          return true;
        else 
          return false;
      }
    }
  
    
    /// <summary>
    /// Returned as the declared default string, not converted to bytes.
    /// </summary>
    public string ImageAttachmentDefault
    {
      get
      {        
        return TableUtils.ImageAttachmentColumn.DefaultValue;
      }
    }
  
  }
  
}
