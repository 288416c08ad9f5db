/*
 * Describes a pager's controls as read-only properties, the four navigation image buttons,
 * current-page text box, page-count label and page-size button, plus a settable Visible flag, so
 * tables can drive any pager implementing it.
 */
using System.Web.UI.WebControls;

namespace testing.UI
{
public interface  IPaginationShort
{

       System.Web.UI.WebControls.ImageButton FirstPage
        {
            get;
        }

       System.Web.UI.WebControls.ImageButton PreviousPage
        {
            get;
        }

       System.Web.UI.WebControls.ImageButton NextPage
        {
            get;
        }

       System.Web.UI.WebControls.ImageButton LastPage
        {
            get;
        }

       System.Web.UI.WebControls.TextBox CurrentPage
        {
            get;
        }

       System.Web.UI.WebControls.Label TotalPages
        {
            get;
        }

       System.Web.UI.WebControls.LinkButton PageSizeButton
        {
            get;
        }

       bool Visible
        {
            get; set;
        }

}

}
