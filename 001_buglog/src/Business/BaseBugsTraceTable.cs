/*
 * Describes the BugsTrace table to the runtime library and gives pages static access to it.
 * Creating the singleton BugsTraceTable.Instance runs Initialize once. Initialize parses the XML
 * definition into TableDefinition and attaches a BugsTraceSqlTable adapter that uses the
 * definition's connection name. Each column property reads TableDefinition.ColumnList by position
 * and casts the entry, and its static twin reaches the same column through the singleton. The
 * static methods turn a WhereClause into a filter, pass it to the inherited instance methods and
 * convert the untyped results into record arrays, counts or strings.
 */
using System;
using System.Collections;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;

namespace buglog.Business
{
/// <summary>
/// The generated superclass for the <see cref="BugsTraceTable"></see> class: the schema of the
/// database table 'BugsTrace' and the static methods the pages use to read and delete its records.
/// </summary>
[Serializable]
public class BaseBugsTraceTable : PrimaryKeyTable
{
        /// <summary>
        /// Field initializers run before any constructor body, so the XML text is already set when
        /// the constructor calls Initialize.
        /// </summary>
        private readonly string TableDefinitionString = BugsTraceDefinition.GetXMLString();

        // This class is a singleton, so BaseBugsTraceTable only has a protected constructor.
        protected BaseBugsTraceTable()
        {
            // Initialize is virtual, so an override in BugsTraceTable would run here, before that
            // class's own constructor body.
            Initialize();
        }

        /// <summary>
        /// Order matters: the definition is filled before the connection name is read from it, and
        /// the adapter gets that name before its metadata is copied into the definition.
        /// </summary>
        protected virtual void Initialize()
        {
            XmlTableDefinition def = new XmlTableDefinition(this.TableDefinitionString);
            this.TableDefinition = new TableDefinition();
            // CreateQualifiedName puts the type name first, giving
            // "buglog.Business.BugsTraceTable, App_Code".
            this.TableDefinition.TableClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "buglog.Business.BugsTraceTable");
            def.InitializeTableDefinition(this.TableDefinition);

            this.ConnectionName = def.GetConnectionName();
            this.RecordClassName = System.Reflection.Assembly.CreateQualifiedName("App_Code", "buglog.Business.BugsTraceRecord");
            this.ApplicationName = "App_Code";
            // The adapter is built with its parameterless constructor, so its connection and
            // application names are assigned on the next lines instead of being passed in.
            this.DataAdapter = new buglog.Data.BugsTraceSqlTable();
            (this.DataAdapter as buglog.Data.BugsTraceSqlTable).ConnectionName = this.ConnectionName;
            (this.DataAdapter as buglog.Data.BugsTraceSqlTable).ApplicationName = this.ApplicationName;
            this.TableDefinition.AdapterMetaData = this.DataAdapter.AdapterMetaData;
        }

        public BaseClasses.Data.NumberColumn BugIDColumn
        {
            // The index is the column's position in the XML definition. If that order changes,
            // this cast throws InvalidCastException, or it returns another column of the same
            // type.
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[0]); }
        }
        /// <summary>
        /// Reading any static column goes through BugsTraceTable.Instance, so the singleton and its
        /// definition exist before the column is returned.
        /// </summary>
        public static BaseClasses.Data.NumberColumn BugID { get { return BugsTraceTable.Instance.BugIDColumn; } }

        public BaseClasses.Data.DateColumn Data0Column
        {
            get { return (BaseClasses.Data.DateColumn)(this.TableDefinition.ColumnList[1]); }
        }
        public static BaseClasses.Data.DateColumn Data0 { get { return BugsTraceTable.Instance.Data0Column; } }

        public BaseClasses.Data.StringColumn PriorityColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[2]); }
        }
        public static BaseClasses.Data.StringColumn Priority { get { return BugsTraceTable.Instance.PriorityColumn; } }

        public BaseClasses.Data.StringColumn StatusColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[3]); }
        }
        public static BaseClasses.Data.StringColumn Status { get { return BugsTraceTable.Instance.StatusColumn; } }

        public BaseClasses.Data.NumberColumn AssignedToColumn
        {
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[4]); }
        }
        public static BaseClasses.Data.NumberColumn AssignedTo { get { return BugsTraceTable.Instance.AssignedToColumn; } }

        public BaseClasses.Data.NumberColumn FixedByColumn
        {
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[5]); }
        }
        public static BaseClasses.Data.NumberColumn FixedBy { get { return BugsTraceTable.Instance.FixedByColumn; } }

        public BaseClasses.Data.StringColumn BugDescriptionColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[6]); }
        }
        public static BaseClasses.Data.StringColumn BugDescription { get { return BugsTraceTable.Instance.BugDescriptionColumn; } }

        public BaseClasses.Data.StringColumn EnviromentColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[7]); }
        }
        public static BaseClasses.Data.StringColumn Enviroment { get { return BugsTraceTable.Instance.EnviromentColumn; } }

        public BaseClasses.Data.StringColumn StepsToReproduceColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[8]); }
        }
        public static BaseClasses.Data.StringColumn StepsToReproduce { get { return BugsTraceTable.Instance.StepsToReproduceColumn; } }

        public BaseClasses.Data.StringColumn NoteColumn
        {
            get { return (BaseClasses.Data.StringColumn)(this.TableDefinition.ColumnList[9]); }
        }
        public static BaseClasses.Data.StringColumn Note { get { return BugsTraceTable.Instance.NoteColumn; } }

        public BaseClasses.Data.NumberColumn UserId0Column
        {
            get { return (BaseClasses.Data.NumberColumn)(this.TableDefinition.ColumnList[10]); }
        }
        public static BaseClasses.Data.NumberColumn UserId0 { get { return BugsTraceTable.Instance.UserId0Column; } }

        #region ' Static methods on the Table '
        public static BugsTraceRecord[] GetRecords(WhereClause where, BaseClasses.Data.OrderBy orderBy, int pageIndex, int pageSize)
        {
            // A null where throws NullReferenceException here, and pageIndex and pageSize pass
            // through unchanged.
            ArrayList recList = BugsTraceTable.Instance.GetRecordList(where.GetFilter(), orderBy, pageIndex, pageSize);
            // ArrayList.ToArray(Type) copies the list into a typed array and throws
            // InvalidCastException if any element is not a BugsTraceRecord.
            return (BugsTraceRecord[])recList.ToArray(typeof(BugsTraceRecord));
        }

        public static int GetRecordCount(WhereClause where)
        {
            // No order is passed because only the count is needed, and the library's result is
            // converted to int.
            return Convert.ToInt32(BugsTraceTable.Instance.GetRecordListCount(where.GetFilter(), null));
        }

        public static BugsTraceRecord GetRecord(string id, bool bMutable)
        {
            // id is the record key as a string. The object that GetRecordData returns is cast, so
            // a result of another type throws InvalidCastException.
            return (BugsTraceRecord)BugsTraceTable.Instance.GetRecordData(id, bMutable);
        }

        public static void DeleteRecord(BaseClasses.Data.KeyValue kv)
        {
            BugsTraceTable.Instance.DeleteOneRecord(kv);
        }
        #endregion

        /// <summary>
        /// The distinct values of col among the records that where selects, in orderBy order, at
        /// most maxItems of them (the lists of the filter dropdowns).
        /// </summary>
        public static string[] GetValues(BaseColumn col, WhereClause where, OrderBy orderBy, int maxItems)
        {
            SqlBuilderColumnSelection retCols = new SqlBuilderColumnSelection(false, true);
            retCols.AddColumn(col);
            // Reading starts at MIN_PAGE_NUMBER with a page size of maxItems, so at most the first
            // maxItems values come back.
            return BugsTraceTable.Instance.GetColumnValues(retCols, where.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, maxItems);
        }

        /// <summary>
        /// The names of the table's columns, in definition order.
        /// </summary>
        public static string[] GetColumnList()
        {
            ArrayList names = new ArrayList();
            // ColumnList is walked in stored order, so each name's position matches the index used
            // by the column properties above.
            foreach (BaseColumn col in BugsTraceTable.Instance.TableDefinition.ColumnList)
            {
                names.Add(col.Name);
            }
            return (string[])names.ToArray(typeof(string));
        }
}
}
