#region "Using"

using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

#endregion

namespace buglog.Business
{
/// <summary>
/// The generated superclass for the <see cref="RolesRecord"></see> class.
/// Provides access to the schema information and record data of a database table or view named <c>Roles</c>.
/// The generated class handles most of the error checking and data conversion and provides a strongly typed 
/// interface to all of the fields.
/// You must use a <see cref="RolesTable"/> object to retrieve an object of this type.
/// </summary>
/// <remarks>      
/// This object's data is accessed like most objects by accessing the <see cref="BaseClasses.Data.BaseRecord.Values"/> property.
/// It is useful to note that calling <b>Values</b>[<em>colName</em>] will return the field as a 
/// <see cref="BaseClasses.Data.ColumnValue"/> object, <b>not</b> as a primitive. This is important to keep
/// track of so that there are no errors in the casting. Therefore you must call one of the conversion
/// methods found on <see cref="BaseClasses.Data.ColumnValue"/> on the result of Values[<em>colName</em>], like
/// <see cref="BaseClasses.Data.ColumnValue.ToString()">ColumnValue.ToString()</see> before assigning the
/// value to any primitives or passing the value to methods that take primitive types.
///
/// <p>
/// While you can directly edit the files of the generated class, this is not typical. We suggest that you 
/// treat the generated objects as a black box and not edit their content, regenerating and replacing the
/// files when you need to add functionality or when you change the schema. There are two well supported
/// ways to add functionality to your objects:
/// <ol>
/// <li>By applying an attribute such as ValueFormatAttribute to the generated properties for things like
/// date and number formatting.</li>
/// <li>By subclassing the generated objects and adding functionality to the subclass instead of directly
/// editing the generated classes. The generated classes are declared <c>partial</c> to make this possible.
/// If you elect to create a subclass you 
/// will use the <see cref="RolesTable.CreateRecord()"/>
/// or <see cref="RolesTable.CreateOrLoadRecord()" /> methods in the <see cref="RolesTable"/> class for best results.
/// This will insure that your custom records are returned to you where appropriate. If you fail to use
/// these methods, you should call <see cref="RolesTable.ConvertToMyRecord" /> on the returned objects
/// from other methods before you attempt to cast the record to your custom type.
/// </listheader>
/// </remarks>
///
public partial class BaseRolesRecord : PrimaryKeyRecord, IUserRoleRecord, IUserRecord
{
    /// <summary>
    /// Every record shares this single table object, and both constructors hand it to the base
    /// class, so column lookups here always refer to the Roles table schema.
    /// </summary>
    public static readonly RolesTable TableUtils = RolesTable.Instance;

	/// <summary>
	/// Constructor for BaseRolesRecord.
	/// </summary>
    protected BaseRolesRecord() : base((PrimaryKeyTable)TableUtils)
	{
	}

	/// <summary>
	/// Constructor for BaseRolesRecord.
	/// You will typically instantiate
	/// this object by calling on the <see cref='buglog.Business.RolesTable.CreateRecord()' /> method.
    /// </summary>
	/// <param name="record">This is an optional parameter that allows the
	/// constructor of this record to perform the 'copy constructor' functionality. Default is null,
	/// which will construct a record not based on any other record object.
	/// </param>
    protected BaseRolesRecord(PrimaryKeyRecord record) : base(record, (PrimaryKeyTable)TableUtils)
	{
	}
    
	// -------------------------------------------------------------------------   
	/// <summary>
	/// GetUserId returns the value of the UserId field.
	/// </summary>																																																													
	/// <returns>The value of the field as a System.String value.</returns>
	public string GetUserId()
	{
	    // This casts TableAccess to IUserTable, so the table behind this record must implement
	    // that interface or the cast throws InvalidCastException. The value is read through the
	    // interface's column rather than a Roles column directly.
	    return GetString(((IUserTable)TableAccess).UserIdColumn);
	}
	// -------------------------------------------------------------------------
	/// <summary>
	/// GetUserRole returns the value of the UserRole field.
	/// </summary>																																																													
	/// <returns>The value of the field as a System.String value.</returns>
	public string GetUserRole()
	{
	    // As with GetUserId, this relies on TableAccess implementing IUserRoleTable and reads
	    // whichever column that interface exposes as UserRoleColumn.
	    return GetString(((IUserRoleTable)TableAccess).UserRoleColumn);
	}

	// -------------------------------------------------------------------------
	/// <summary>
	/// GetRolesIDValue returns a ColumnValue object that
	/// represents the field identified by RolesIDColumn.
	/// </summary>
	/// <returns>A ColumnValue that can be used to get and set the field's Value, OriginalValue,
	///	and AssociatedValue.
	/// </returns>
	public BaseClasses.Data.ColumnValue GetRolesIDValue()
	{
		return GetValue(TableUtils.RolesIDColumn);
	}

	/// <summary>
	/// GetRolesIDFieldValue returns a C# primitive value that represents the
	/// field identified by RolesIDColumn.
	/// </summary>
	/// <returns>The value of the column as a System.Int32 value. </returns>
	/// <remarks>
	/// GetRolesIDFieldValue is a typed version of GetRolesIDValue.
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.RolesIDColumn' />
	public int GetRolesIDFieldValue()
	{
		// ToInt32 is applied to whatever the column holds. A null or non-numeric stored value
		// depends on ColumnValue's conversion rules rather than any check here, so test
		// RolesIDSpecified first when a null is possible.
		return GetValue(TableUtils.RolesIDColumn).ToInt32();
	}
	// -------------------------------------------------------------------------
	/// <summary>
	/// GetRoleValue returns a ColumnValue object that
	/// represents the field identified by RoleColumn.
	/// </summary>
	/// <returns>A ColumnValue that can be used to get and set the field's Value, OriginalValue,
	///	and AssociatedValue.
	/// </returns>
	public BaseClasses.Data.ColumnValue GetRoleValue()
	{
		return GetValue(TableUtils.RoleColumn);
	}

	/// <summary>
	/// GetRoleFieldValue returns a C# primitive value that represents the
	/// field identified by RoleColumn.
	/// </summary>
	/// <returns>The value of the column as a System.String value. </returns>
	/// <remarks>
	/// GetRoleFieldValue is a typed version of GetRoleValue.
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.RoleColumn' />
	public string GetRoleFieldValue()
	{
		// Unlike GetUserRole, this reads RoleColumn from the Roles table directly, with no
		// interface cast.
		return GetValue(TableUtils.RoleColumn).ToString();
	}
	/// <summary>
	/// SetRoleFieldValue sets the value of the field identified by the RoleColumn
	/// to the primitive value passed in.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetRoleFieldValue is a typed version of SetValue and is the same as calling
	/// GetRoleValue().SetValue(val).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.RoleColumn' />
	public void SetRoleFieldValue(BaseClasses.Data.ColumnValue val)
	{
	    SetValue(val, TableUtils.RoleColumn);
	}

	/// <summary>
	/// SetRoleFieldValue sets the value of the field identified by the RoleColumn
	/// converting the primitive System.String value to a ColumnValue.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetRoleFieldValue is a typed version of SetValue and is the same as calling
	/// GetRoleValue().SetValue(new BaseClasses.Data.ColumnValue(val)).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.RoleColumn' />
	public void SetRoleFieldValue(System.String val)
	{
		BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(val);
	    // The string is wrapped in a ColumnValue before storing, so this overload and the
	    // ColumnValue overload write the same column through the same SetValue path.
	    SetValue(cv, TableUtils.RoleColumn);
	}
	// -------------------------------------------------------------------------
	/// <summary>
	/// GetUserId0Value returns a ColumnValue object that
	/// represents the field identified by UserId0Column.
	/// </summary>
	/// <returns>A ColumnValue that can be used to get and set the field's Value, OriginalValue,
	///	and AssociatedValue.
	/// </returns>
	public BaseClasses.Data.ColumnValue GetUserId0Value()
	{
		return GetValue(TableUtils.UserId0Column);
	}

	/// <summary>
	/// GetUserId0FieldValue returns a C# primitive value that represents the
	/// field identified by UserId0Column.
	/// </summary>
	/// <returns>The value of the column as a System.Int32 value. </returns>
	/// <remarks>
	/// GetUserId0FieldValue is a typed version of GetUserId0Value.
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.UserId0Column' />
	public int GetUserId0FieldValue()
	{
		// This is the same conversion as the RolesID getter, so a missing UserId0 should be
		// checked through UserId0Specified rather than trusted to come back as a number.
		return GetValue(TableUtils.UserId0Column).ToInt32();
	}
	/// <summary>
	/// SetUserId0FieldValue sets the value of the field identified by the UserId0Column
	/// to the primitive value passed in.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetUserId0FieldValue is a typed version of SetValue and is the same as calling
	/// GetUserId0Value().SetValue(val).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.UserId0Column' />
	public void SetUserId0FieldValue(BaseClasses.Data.ColumnValue val)
	{
	    SetValue(val, TableUtils.UserId0Column);
	}

	/// <summary>
	/// SetUserId0FieldValue sets the value of the field identified by the UserId0Column
	/// converting the primitive System.String value to a ColumnValue.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetUserId0FieldValue is a typed version of SetValue and is the same as calling
	/// GetUserId0Value().SetValue(new BaseClasses.Data.ColumnValue(val)).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.UserId0Column' />
	public void SetUserId0FieldValue(System.String val)
	{
	    // The string overload calls SetString, while the numeric overloads wrap their argument in
	    // a ColumnValue. Any parsing of the text is left to SetString.
	    SetString(val, TableUtils.UserId0Column);
	}

	/// <summary>
	/// SetUserId0FieldValue sets the value of the field identified by the UserId0Column
	/// converting the primitive System.Double value to a ColumnValue.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetUserId0FieldValue is a typed version of SetValue and is the same as calling
	/// GetUserId0Value().SetValue(new BaseClasses.Data.ColumnValue(val)).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.UserId0Column' />
	public void SetUserId0FieldValue(System.Double val)
	{
		BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(val);
	    // Double, Decimal and Int64 all go through ColumnValue's constructor, but the getter reads
	    // back with ToInt32. A fractional or out-of-range value is therefore only as valid as that
	    // later conversion allows.
	    SetValue(cv, TableUtils.UserId0Column);
	}

	/// <summary>
	/// SetUserId0FieldValue sets the value of the field identified by the UserId0Column
	/// converting the primitive System.Decimal value to a ColumnValue.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetUserId0FieldValue is a typed version of SetValue and is the same as calling
	/// GetUserId0Value().SetValue(new BaseClasses.Data.ColumnValue(val)).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.UserId0Column' />
	public void SetUserId0FieldValue(System.Decimal val)
	{
		BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(val);
	    SetValue(cv, TableUtils.UserId0Column);
	}

	/// <summary>
	/// SetUserId0FieldValue sets the value of the field identified by the UserId0Column
	/// converting the primitive System.Int64 value to a ColumnValue.
	/// </summary>
	/// <param name="val">The new value for this field.</param>
	/// <remarks>
	/// SetUserId0FieldValue is a typed version of SetValue and is the same as calling
	/// GetUserId0Value().SetValue(new BaseClasses.Data.ColumnValue(val)).
	/// </remarks>
	/// <seealso cref='buglog.Business.RolesTable.UserId0Column' />
	public void SetUserId0FieldValue(System.Int64 val)
	{
		BaseClasses.Data.ColumnValue cv = new BaseClasses.Data.ColumnValue(val);
	    SetValue(cv, TableUtils.UserId0Column);
	}
	// -------------------------------------------------------------------------    
	/// <summary>
	/// This property provides access to the Primary Key field <c>RolesID</c>
	/// in the database.
	/// </summary>
	/// <value>This field is identified as <seealso cref="RolesTable.RolesIDColumn"/>.</value>
	/// <remarks>
	///
	/// This field is the primary key RolesID in the Roles table.
	/// </remarks>
	public int RolesID
	{
		get {
			// The getter and setter go through the same column object as GetRolesIDFieldValue, so
			// both access paths always see the same stored value.
			return GetValue(TableUtils.RolesIDColumn).ToInt32();
		}
		set	{
			ColumnValue cVal = new ColumnValue(value);
                        // The int is wrapped in a ColumnValue, so assigning this property is the
                        // same as calling SetValue with RolesIDColumn.
                        SetValue(cVal, TableUtils.RolesIDColumn);
		}
	}

	/// <summary>
	/// This property is use to determine if the field has been initialized or not.
	/// </summary>
	///
	public bool RolesIDSpecified
	{
		get { 
			ColumnValue cVal = GetValue(TableUtils.RolesIDColumn);
			// A field counts as specified only when a ColumnValue exists and is not null. An empty
			// string is not null, so it still reports true.
			if (cVal == null || cVal.IsNull) {
				return false;
			} else {
				return true;
			}
		}
	}

        public string RolesIDDefault
        {
            get {
                    // This returns the column's schema default as text, not this record's current
                    // value, so it is the same for every record.
                    return TableUtils.RolesIDColumn.DefaultValue;
            }
        }
    
	/// <summary>
	/// This property provides access to the varchar field <c>Role</c>
	/// in the database.
	/// </summary>
	/// <value>This field is identified as <seealso cref="RolesTable.RoleColumn"/>.</value>
	/// 
	/// <remarks>
	/// Maximum length is 50 characters.
	/// </remarks>
	public string Role
	{
		get {
			return GetValue(TableUtils.RoleColumn).ToString();
		}
		set	{
			ColumnValue cVal = new ColumnValue(value);
                        // No length check is made here, even though the column is documented with
                        // a 50-character limit.
                        SetValue(cVal, TableUtils.RoleColumn);
		}
	}

	/// <summary>
	/// This property is use to determine if the field has been initialized or not.
	/// </summary>
	///
	public bool RoleSpecified
	{
		get { 
			ColumnValue cVal = GetValue(TableUtils.RoleColumn);
			// This follows the same rule as RolesIDSpecified, so an empty Role string still counts
			// as specified.
			if (cVal == null || cVal.IsNull) {
				return false;
			} else {
				return true;
			}
		}
	}

        public string RoleDefault
        {
            get {
                    // This is the schema-level default for the Role column and does not depend on
                    // the record instance.
                    return TableUtils.RoleColumn.DefaultValue;
            }
        }
    
	/// <summary>
	/// This property provides access to the foreign key field <c>UserId0</c>
	/// in the database.
	/// </summary>
	/// <value>This field is identified as <seealso cref="RolesTable.UserId0Column"/>.</value>
	/// 
	/// <remarks>
	/// This foreign key references the UserId field in the Users table.
	/// </remarks>
	public int UserId0
	{
		get {
			// UserId0 holds the foreign key value. It is read as an int, while GetUserId returns
			// the interface's UserId column as a string.
			return GetValue(TableUtils.UserId0Column).ToInt32();
		}
		set	{
			ColumnValue cVal = new ColumnValue(value);
                        // The setter stores the int without checking that a matching Users row
                        // exists.
                        SetValue(cVal, TableUtils.UserId0Column);
		}
	}

	/// <summary>
	/// This property is use to determine if the field has been initialized or not.
	/// </summary>
	///
	public bool UserId0Specified
	{
		get { 
			ColumnValue cVal = GetValue(TableUtils.UserId0Column);
			// False here means no owning user has been assigned, either because the value is
			// missing or because it is null.
			if (cVal == null || cVal.IsNull) {
				return false;
			} else {
				return true;
			}
		}
	}

        public string UserId0Default
        {
            get {
                    // This is the schema default for the foreign key column, returned as text.
                    return TableUtils.UserId0Column.DefaultValue;
            }
        }
    
}

}
