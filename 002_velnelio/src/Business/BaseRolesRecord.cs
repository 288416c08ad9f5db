/*
 * Typed record for a row of the roles table, with an integer RoleID, a string Role and an integer
 * UserId0, built on PrimaryKeyRecord's GetValue, SetValue and SetString. Besides per-column
 * getters, setters and properties, it implements the user-role record interface. GetUserId and
 * GetUserRole reach their columns through the user and user-role interfaces of the table the
 * record works against. Every other accessor takes its column object from the shared TableUtils
 * instance of RolesTable, so record and table agree on column order and types.
 */
using System.Data;
using System.Data.Common;
using BaseClasses;
using BaseClasses.Data;
using velnelio.Data;


namespace velnelio
{
    namespace Business
    {
        /// <summary>
        /// The generated superclass for the <see cref="RolesRecord"></see> class.
        /// </summary>
        /// <remarks>
        /// This class is not intended to be instantiated directly.
        /// To customize the behavior of this class, modify the
        /// <see cref="RolesRecord"/> class.
        /// </remarks>
        public class BaseRolesRecord : PrimaryKeyRecord, IUserRoleRecord
        {

            /// <summary>
            /// Shared by every roles record. Both constructors pass it to PrimaryKeyRecord, and
            /// each typed accessor below reads its column object from it.
            /// </summary>
            public static readonly RolesTable TableUtils = RolesTable.Instance;

            // constructor
            protected BaseRolesRecord() : base(TableUtils)
            {
            }

            // The data source row must have all the fields returned by the PrimaryKeyRecordSelector.
            protected BaseRolesRecord(PrimaryKeyRecord record) : base(record, TableUtils)
            {
            }

            #region IUserRecord Members

            public string GetUserId()
            {
                // TableAccess is cast to IUserTable. When it is a BaseRolesTable, UserIdColumn is
                // column 2, the same column as UserId0Column, so this returns the UserId0 value as
                // a string.
                return GetString(((IUserTable)TableAccess).UserIdColumn);
            }   

            #endregion IUserRecord Interface Implementation


            #region IUserRoleRecord Members

            public string GetUserRole()
            {
                // Through IUserRoleTable, a BaseRolesTable yields column 1, the Role column, so
                // this reads the same column as GetRoleFieldValue.
                return GetString(((IUserRoleTable)TableAccess).UserRoleColumn);
            }

            #endregion IUserRoleRecord Interface Implementation


 

            #region "Getter" methods


            public ColumnValue GetRoleIDValue()
            {
                return GetValue(TableUtils.RoleIDColumn);
            }


            public int GetRoleIDFieldValue()
            {
                // ToInt32 turns the stored value into an int. GetRoleIDValue returns the
                // unconverted ColumnValue instead.
                return GetValue(TableUtils.RoleIDColumn).ToInt32();
            }


            public ColumnValue GetRoleValue()
            {
                return GetValue(TableUtils.RoleColumn);
            }

            public string GetRoleFieldValue()
            {
                return GetValue(TableUtils.RoleColumn).ToString();
            }



            #endregion

            #region "Stuffing" Methods
            
            public void SetRoleFieldValue(ColumnValue val)
            {
                SetValue(val, TableUtils.RoleColumn);
            }
            
            public void SetRoleFieldValue(string val)
            {
                ColumnValue cVal = new ColumnValue(val);
                SetValue(cVal, TableUtils.RoleColumn);
            }

            #endregion

            #region "Getter" methods


            public ColumnValue GetUserId0Value()
            {
                return GetValue(TableUtils.UserId0Column);
            }


            public int GetUserId0FieldValue()
            {
                return GetValue(TableUtils.UserId0Column).ToInt32();
            }



            #endregion

            #region "Stuffing" Methods
            
            public void SetUserId0FieldValue(ColumnValue val)
            {
                SetValue(val, TableUtils.UserId0Column);
            }
            
            public void SetUserId0FieldValue(string val)
            {
                // Unlike the numeric overloads, the string is not wrapped in a ColumnValue here.
                // It goes to SetString together with the column, so any conversion of the text for
                // this number column is left to the base record.
                SetString(val, TableUtils.UserId0Column);
            }
            
            public void SetUserId0FieldValue(double val)
            {
                // The double, decimal and long overloads all wrap the number in a ColumnValue and
                // store it as given. The UserId0 property reads it back through ToInt32.
                ColumnValue cVal = new ColumnValue(val);
                SetValue(cVal, TableUtils.UserId0Column);
            }
            
            public void SetUserId0FieldValue(decimal val)
            {
                ColumnValue cVal = new ColumnValue(val);
                SetValue(cVal, TableUtils.UserId0Column);
            }
            
            public void SetUserId0FieldValue(long val)
            {
                ColumnValue cVal = new ColumnValue(val);
                SetValue(cVal, TableUtils.UserId0Column);
            }

            #endregion

            public int RoleID
            {
                get
                {
                    return GetValue(TableUtils.RoleIDColumn).ToInt32();
                }
                set
                {
                    ColumnValue cVal = new ColumnValue(value);
                    SetValue(cVal, TableUtils.RoleIDColumn);
                }
            }
            // property which returns whether the field has been specified
            // or not.
            public bool RoleIDSpecified
            {
                get
                {
                    ColumnValue val = this.GetValue(TableUtils.RoleIDColumn);
                    // False both when no ColumnValue is stored and when it holds a database null.
                    // True for any other value.
                    return val != null && !(val.IsNull);
                }
            }
            public string RoleIDDefault
            {
                get
                {
                    // Taken from the column definition, so it is the same string for every record.
                    return TableUtils.RoleIDColumn.DefaultValue;
                }
            }
            public string Role
            {
                get
                {
                    // Returns the stored value through ToString. RoleSpecified tells whether a
                    // value is present at all.
                    return GetValue(TableUtils.RoleColumn).ToString();
                }
                set
                {
                    ColumnValue cVal = new ColumnValue(value);
                    SetValue(cVal, TableUtils.RoleColumn);
                }
            }
            // property which returns whether the field has been specified
            // or not.
            public bool RoleSpecified
            {
                get
                {
                    ColumnValue val = this.GetValue(TableUtils.RoleColumn);
                    return val != null && !(val.IsNull);
                }
            }
            public string RoleDefault
            {
                get
                {
                    return TableUtils.RoleColumn.DefaultValue;
                }
            }
            public int UserId0
            {
                get
                {
                    // Read back as an int, whichever setter overload stored the value.
                    return GetValue(TableUtils.UserId0Column).ToInt32();
                }
                set
                {
                    ColumnValue cVal = new ColumnValue(value);
                    SetValue(cVal, TableUtils.UserId0Column);
                }
            }
            // property which returns whether the field has been specified
            // or not.
            public bool UserId0Specified
            {
                get
                {
                    ColumnValue val = this.GetValue(TableUtils.UserId0Column);
                    return val != null && !(val.IsNull);
                }
            }
            public string UserId0Default
            {
                get
                {
                    return TableUtils.UserId0Column.DefaultValue;
                }
            }
        } // End public class BaseRolesRecord
        
    } // End Namespace Business
} // End Namespace velnelio
