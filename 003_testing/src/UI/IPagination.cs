/*
 * Extends the short pager with the page-size text box and total-item label.
 */
using System.Web.UI.WebControls;

namespace testing.UI
{
public interface  IPagination : IPaginationShort
{

       System.Web.UI.WebControls.TextBox PageSize
        {
            get;
        }

       System.Web.UI.WebControls.Label TotalItems
        {
            get;
        }

}

}
