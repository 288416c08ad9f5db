// Stand-in for the runtime library's BaseClasses.Data.OrderBy / OrderByItem: the sort of a query, kept by
// table controls in view state as XML, e.g. <OrderBy><Item Table="ns.XxxTable" Column="0" Dir="Asc"/></OrderBy>.
using System.Collections.Generic;
using System.Xml;

namespace BaseClasses.Data
{
    public class OrderBy
    {
        internal readonly List<OrderByItem> Items = new List<OrderByItem>();

        // The two flags do not change the sort.
        public OrderBy(bool flag1, bool flag2)
        {
        }

        public void Add(BaseColumn column, OrderByItem.OrderDir dir)
        {
            Items.Add(new OrderByItem(column, dir));
        }

        public OrderByItem Find(BaseColumn column)
        {
            foreach (OrderByItem item in Items)
            {
                if (item.Column == column || (item.Column.TableKey == column.TableKey && item.Column.InternalName == column.InternalName))
                {
                    return item;
                }
            }
            return null;
        }

        public void Reset()
        {
            Items.Clear();
        }

        public string ToXmlString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("OrderBy");
            doc.AppendChild(root);
            foreach (OrderByItem item in Items)
            {
                XmlElement el = doc.CreateElement("Item");
                el.SetAttribute("Table", item.Column.TableKey);
                el.SetAttribute("Column", item.Column.InternalName);
                el.SetAttribute("Dir", item.Direction.ToString());
                root.AppendChild(el);
            }
            return root.OuterXml;
        }

        // The sort saved by ToXmlString; null when nothing was saved.
        public static OrderBy FromXmlString(string xml)
        {
            if (xml == null || xml.Trim().Length == 0)
            {
                return null;
            }
            OrderBy orderBy = new OrderBy(false, false);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement el in doc.DocumentElement.SelectNodes("Item"))
            {
                BaseColumn col = XmlTableDefinition.FindColumn(el.GetAttribute("Table"), el.GetAttribute("Column"));
                if (col != null)
                {
                    orderBy.Add(col, el.GetAttribute("Dir") == "Desc" ? OrderByItem.OrderDir.Desc : OrderByItem.OrderDir.Asc);
                }
            }
            return orderBy;
        }

        internal string ToSql()
        {
            List<string> parts = new List<string>();
            foreach (OrderByItem item in Items)
            {
                parts.Add(SqlParams.Quote(item.Column.DbName) + (item.Direction == OrderByItem.OrderDir.Desc ? " DESC" : " ASC"));
            }
            return string.Join(", ", parts.ToArray());
        }
    }

    public class OrderByItem
    {
        public enum OrderDir
        {
            Asc,
            Desc
        }

        internal readonly BaseColumn Column;
        internal OrderDir Direction;

        internal OrderByItem(BaseColumn column, OrderDir dir)
        {
            Column = column;
            Direction = dir;
        }

        public void Reverse()
        {
            Direction = Direction == OrderDir.Asc ? OrderDir.Desc : OrderDir.Asc;
        }
    }
}
