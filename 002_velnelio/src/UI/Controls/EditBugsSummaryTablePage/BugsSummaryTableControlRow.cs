/*
 * Declares a row control class that adds no members of its own, so its behavior comes from
 * BaseBugsSummaryTableControlRow.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace velnelio.UI.Controls.EditBugsSummaryTablePage
{
	#region  Row and Cell Controls Classes

	public class BugsSummaryTableControlRow : BaseBugsSummaryTableControlRow
	{
		/// <summary>
		/// The empty body leaves construction to the base class's parameterless constructor, which
		/// runs implicitly.
		/// </summary>
		public BugsSummaryTableControlRow()
		{
		}
	}

	#endregion  Row and Cell Controls Classes
}
