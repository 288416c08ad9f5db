/*
 * Subclasses BaseBugsSummaryTableControlRow without adding members, so all row behavior comes from
 * the base class.
 */
#region Using directives
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;

using velnelio.UI; 
using velnelio.UI.Controls;
#endregion

namespace velnelio.UI.Controls.SelectEditTestCasesPage {
    public class BugsSummaryTableControlRow : BaseBugsSummaryTableControlRow {
        /// <summary>
        /// The empty body implicitly calls the base class's parameterless constructor, which
        /// therefore must exist and be accessible.
        /// </summary>
        public BugsSummaryTableControlRow() {
        }
    }
}
