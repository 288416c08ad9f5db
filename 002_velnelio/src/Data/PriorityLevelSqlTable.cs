/*
 * Subclass of BasePriorityLevelSqlTable that adds no members beyond a default constructor.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Data.SqlProvider;
using velnelio;
using velnelio.Data;

namespace velnelio.Data
{
    public class PriorityLevelSqlTable : BasePriorityLevelSqlTable
    {
        /// <summary>
        /// Only runs the base's parameterless constructor; nothing else is set here.
        /// </summary>
        public PriorityLevelSqlTable()
            : base()
        {
        }
    }
}
