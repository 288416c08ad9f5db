/*
 * Gives typed access to the two columns of a priority-level row, an integer PriorityID and a
 * string PriorityLevel, on top of PrimaryKeyRecord's generic GetValue and SetValue. Every accessor
 * finds its column object through PriorityLevelRecord.TableUtils, so all columns come from the
 * single PriorityLevelTable.Instance definition, and values move in and out wrapped in
 * ColumnValue.
 */
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Utils;
using BaseClasses;

namespace velnelio.Business
{
public class BasePriorityLevelRecord : PrimaryKeyRecord
{

	protected BasePriorityLevelRecord() : base(TableUtils) {}  

	protected BasePriorityLevelRecord(PrimaryKeyRecord @record) : base(@record, TableUtils) {}  

    /// <summary>
    /// Static and readonly, so all records of this type share one table instance, and both
    /// constructors pass it to the base record.
    /// </summary>
    public static readonly PriorityLevelTable TableUtils = PriorityLevelTable.Instance;


    // methods
    public ColumnValue GetPriorityIDValue()
    {
        return GetValue(PriorityLevelRecord.TableUtils.PriorityIDColumn);
    }
    
    public int GetPriorityIDFieldValue()
    {
        // Unlike GetPriorityIDValue, this converts the stored value with ToInt32. Use the
        // ColumnValue form when the raw value, including a null, is needed.
        return GetValue(PriorityLevelRecord.TableUtils.PriorityIDColumn).ToInt32();
    }




    public ColumnValue GetPriorityLevelValue()
    {
        return GetValue(PriorityLevelRecord.TableUtils.PriorityLevelColumn);
    }
    
    public string GetPriorityLevelFieldValue()
    {
        return GetValue(PriorityLevelRecord.TableUtils.PriorityLevelColumn).ToString();
    }
    
    public void SetPriorityLevelFieldValue(ColumnValue val)
    {
		SetValue(val, PriorityLevelRecord.TableUtils.PriorityLevelColumn);
    }
	
    public void SetPriorityLevelFieldValue(string val)
    {
        // The string is wrapped in a ColumnValue before storing. The overload above takes a
        // ColumnValue as given.
        ColumnValue tmpv = new ColumnValue(val);
		SetValue(tmpv, PriorityLevelRecord.TableUtils.PriorityLevelColumn);
    }


	
	
	// PriorityID
	// PriorityID
	
	public int PriorityID
	{
		get {
			return GetValue(PriorityLevelRecord.TableUtils.PriorityIDColumn).ToInt32();
		}
		set {
			ColumnValue tmpv = new ColumnValue(value);
			SetValue(tmpv, PriorityLevelRecord.TableUtils.PriorityIDColumn);
		}
	}
	
	// Returns whether the value has been specified for the record
	public bool PriorityIDSpecified
	{
		get {
			ColumnValue tmpv = GetValue(PriorityLevelRecord.TableUtils.PriorityIDColumn);
            // A missing ColumnValue and one that holds a database null both count as not
            // specified.
            if (tmpv == null || tmpv.IsNull)
            {
                return false;
            }
			return true;
		}
	}
	
	// Returns a string representing the default value of this column
	public string PriorityIDDefault
	{
			// Read from the column definition, not from this record, so it is the same string for
			// every record.
			get { return PriorityLevelRecord.TableUtils.PriorityIDColumn.DefaultValue; }
	}
	
	


	// PriorityLevel
	// PriorityLevel
	
	public string PriorityLevel
	{
		get {
			return GetValue(PriorityLevelRecord.TableUtils.PriorityLevelColumn).ToString();
		}
		set {
			ColumnValue tmpv = new ColumnValue(value);
			SetValue(tmpv, PriorityLevelRecord.TableUtils.PriorityLevelColumn);
		}
	}
	
	// Returns whether the value has been specified for the record
	public bool PriorityLevelSpecified
	{
		get {
			ColumnValue tmpv = GetValue(PriorityLevelRecord.TableUtils.PriorityLevelColumn);
            if (tmpv == null || tmpv.IsNull)
            {
                return false;
            }
			return true;
		}
	}
	
	// Returns a string representing the default value of this column
	public string PriorityLevelDefault
	{
			get { return PriorityLevelRecord.TableUtils.PriorityLevelColumn.DefaultValue; }
	}
	
	

	
	
}
	
}
