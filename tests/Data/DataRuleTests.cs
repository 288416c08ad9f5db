using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using Xunit;

namespace Tests.Data
{
    public class DataRuleTests : IDisposable
    {
        private readonly ThingTable t = ThingTable.Instance;

        public DataRuleTests()
        {
            t.Seed();
        }

        public void Dispose()
        {
            t.Drop();
        }

        private string Names(WhereClause wc)
        {
            return string.Join(",", t.GetRecordList(wc.GetFilter(), null, 0, BaseTable.MAX_BATCH_SIZE).Cast<BaseRecord>()
                .Select(r => r.GetString(t.Name)).OrderBy(n => n, StringComparer.Ordinal));
        }

        private WhereClause Where(BaseColumn col, BaseFilter.ComparisonOperator op, string value)
        {
            WhereClause wc = new WhereClause();
            wc.iAND(col, op, value, false, false);
            return wc;
        }

        [Fact]
        public void WhereClauseOperatorsAndNestingSelectTheRightRows()
        {
            Assert.Equal("Banana", Names(Where(t.Amount, BaseFilter.ComparisonOperator.EqualsTo, "10")));
            Assert.Equal("Banana", Names(Where(t.Name, BaseFilter.ComparisonOperator.Contains, "nan")));
            Assert.Equal("Apple,apricot", Names(Where(t.Name, BaseFilter.ComparisonOperator.Starts_With, "ap")));
            Assert.Equal("Cherry", Names(Where(t.Name, BaseFilter.ComparisonOperator.Like, "C%y")));
            Assert.Equal("Cherry,apricot", Names(Where(t.Made, BaseFilter.ComparisonOperator.Greater_Than_Or_Equal, "2025-03-01")));
            Assert.Equal("Apple,Banana", Names(Where(t.Amount, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, "10")));

            WhereClause either = Where(t.Name, BaseFilter.ComparisonOperator.EqualsTo, "Cherry");
            either.iOR(t.Name, BaseFilter.ComparisonOperator.EqualsTo, "apricot", false, false);
            WhereClause wc = Where(t.Amount, BaseFilter.ComparisonOperator.Less_Than_Or_Equal, "15");
            wc.iAND(either);
            Assert.Equal("Cherry", Names(wc));
        }

        [Fact]
        public void OrderingAndPagingGiveThePageAndTheCount()
        {
            OrderBy orderBy = new OrderBy(true, true);
            orderBy.Add(t.Amount, OrderByItem.OrderDir.Asc);
            orderBy.Find(t.Amount).Reverse();
            int total = 0;
            ArrayList page = ((ITable)t).GetRecordList(null, OrderBy.FromXmlString(orderBy.ToXmlString()), 1, 3, ref total);
            Assert.Equal(4, total);
            Assert.Equal("Apple", ((BaseRecord)page.Cast<object>().Single()).GetString(t.Name));
        }

        [Fact]
        public void InsertingAnIdentityRowReturnsItsKey()
        {
            IPrimaryKeyRecord rec = (IPrimaryKeyRecord)t.CreateRecord();
            rec.SetString("Fig", t.Name);
            rec.Create();
            KeyValue key = rec.GetID();
            Assert.Equal(Convert.ToInt64(t.Sql("SELECT MAX(ThingID) FROM Things")).ToString(), key.ToString());
            Assert.Equal("Fig", ((BaseRecord)t.GetRecordData(key, false)).GetString(t.Name));
        }

        [Fact]
        public void UpdateWithAStaleChecksumIsRefused()
        {
            string id = Convert.ToString(t.Sql("SELECT ThingID FROM Things WHERE Name = 'Apple'"));
            PrimaryKeyRecord first = (PrimaryKeyRecord)t.GetRecordData(id, true);
            PrimaryKeyRecord second = (PrimaryKeyRecord)t.GetRecordData(id, true);
            second.Parse("Apricot jam", t.Name);
            second.Save();
            first.Parse("Apple pie", t.Name);
            DataException refused = Assert.Throws<DataException>(() => first.Save());
            Assert.Contains("changed by another user", refused.Message);
            Assert.Equal("Apricot jam", t.Sql("SELECT Name FROM Things WHERE ThingID = " + id));
        }

        [Fact]
        public void KeyValueSurvivesItsXmlRoundTrip()
        {
            BaseRecord banana = (BaseRecord)t.GetRecordList(Where(t.Name, BaseFilter.ComparisonOperator.EqualsTo, "Banana").GetFilter(), null, 0, 1)[0];
            string xml = ((PrimaryKeyRecord)banana).GetID().ToXmlString();
            Assert.True(KeyValue.IsXmlKey(xml));
            Assert.False(KeyValue.IsXmlKey("12"));
            Assert.Equal("Banana", ((BaseRecord)t.GetRecordData(xml, false)).GetString(t.Name));
            KeyValue composite = new KeyValue();
            composite.AddElement("a", "x<&\"y");
            composite.AddElement("b", "2");
            Assert.Equal(composite.ToXmlString(), KeyValue.XmlToKey(composite.ToXmlString()).ToXmlString());
        }

        [Fact]
        public void AForeignKeyShowsTheReferencedDisplayValueAndTakesItOrTheKey()
        {
            BaseRecord banana = (BaseRecord)t.GetRecordData("2", true);
            Assert.Equal("Apple", banana.Format(t.Parent));
            banana.Parse("Cherry", t.Parent);
            Assert.Equal("3", banana.GetString(t.Parent));
            banana.Parse("4", t.Parent);
            Assert.Equal("apricot", banana.Format(t.Parent));
        }

        [Fact]
        public void DatesAndNumbersFormatAndParseBothWays()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                BaseRecord rec = (BaseRecord)t.CreateRecord();
                rec.Parse("31.12.2024", t.Made);
                rec.Parse("1.234", t.Amount);
                rec.Save();
                BaseRecord back = (BaseRecord)t.GetRecordData(((PrimaryKeyRecord)rec).GetID(), false);
                Assert.Equal("31.12.2024", back.Format(t.Made));
                Assert.Equal(new DateTime(2024, 12, 31), back.GetValue(t.Made).ToDateTime());
                Assert.Equal(1234, back.GetValue(t.Amount).ToInt32());
                Assert.Equal("1234", back.Format(t.Amount));
                Assert.Equal("31.12.2024", t.Made.Format(back.GetValue(t.Made).ToString()));
                Assert.Throws<ValidationException>(() => rec.Parse("abc", t.Amount));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void SavesInATransactionAreKeptOnlyWhenCommitted()
        {
            foreach (bool commit in new[] { false, true })
            {
                DbUtils.StartTransaction();
                BaseRecord rec = (BaseRecord)t.CreateRecord();
                rec.Parse(commit ? "Kept" : "Dropped", t.Name);
                rec.Save();
                if (commit)
                {
                    DbUtils.CommitTransaction();
                }
                DbUtils.EndTransaction();
            }
            DbUtils.EndTransaction();
            Assert.Equal(0L, t.Sql("SELECT COUNT(*) FROM Things WHERE Name = 'Dropped'"));
            Assert.Equal(1L, t.Sql("SELECT COUNT(*) FROM Things WHERE Name = 'Kept'"));
        }
    }
}
