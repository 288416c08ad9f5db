// Stand-in for the runtime library's BaseClasses.Data.PrimaryKeyRecord: base of the app's XxxRecord classes;
// a record with a primary key (GetID), a concurrency checksum, Create (insert) and Copy.
namespace BaseClasses.Data
{
    public class PrimaryKeyRecord : BaseRecord, IPrimaryKeyRecord
    {
        // A new record of the table, not yet in the database.
        public PrimaryKeyRecord(PrimaryKeyTable table) : base(table)
        {
        }

        // The given record as a record of this table.
        public PrimaryKeyRecord(PrimaryKeyRecord record, PrimaryKeyTable table) : base(record, table)
        {
        }

        public void Create()
        {
            Table.Insert(this);
        }

        // The key of the record (its key column values; a key value is empty before an identity is assigned).
        public KeyValue GetID()
        {
            KeyValue key = new KeyValue();
            TableDefinition def = Table.TableDefinition;
            if (def.PrimaryKey != null)
            {
                foreach (BaseColumn col in def.PrimaryKey.Columns)
                {
                    key.AddElement(def.TableType == TableDefinition.TableTypes.XML ? col.UniqueName : col.InternalName,
                        ColumnValue.ToText(Values[def.ColumnList.IndexOf(col)]));
                }
            }
            return key;
        }

        // The checksum of the row as read from the database; null for a record not yet created.
        public CheckSumHash GetCheckSumValue()
        {
            return Created ? new CheckSumHash(LoadedCheckSum) : null;
        }

        // A new, unsaved record of the same type with the same values (without the key and identity values
        // unless copyKey).
        public PrimaryKeyRecord Copy(bool copyKey)
        {
            PrimaryKeyRecord copy = (PrimaryKeyRecord)System.Activator.CreateInstance(GetType(), true);
            ColumnList list = Table.TableDefinition.ColumnList;
            for (int i = 0; i < list.Count; i++)
            {
                if (copyKey || !(((BaseColumn)list[i]).IsPrimaryKey || ((BaseColumn)list[i]).IsIdentity))
                {
                    copy.Values[i] = Values[i];
                    copy.Changed[i] = Values[i] != null;
                }
            }
            return copy;
        }

        // URL of the page that serves the column's value (the table, field and key come encrypted by the caller).
        public string FormatImageUrl(BaseColumn col, string table, string field, string key, int size)
        {
            return "../Shared/ExportFieldValue.aspx?Table=" + table + "&Field=" + field + "&Record=" + key;
        }
    }
}
