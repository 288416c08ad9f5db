using System.Web.UI.WebControls;

namespace velnelio.UI
{
/// <summary>
/// The pager of the table controls: page buttons, the current page, the page size and the totals.
/// </summary>
public interface IPagination
{
    TextBox CurrentPage { get; }
    ImageButton FirstPage { get; }
    ImageButton LastPage { get; }
    ImageButton NextPage { get; }
    TextBox PageSize { get; }
    LinkButton PageSizeButton { get; }
    ImageButton PreviousPage { get; }
    Label TotalItems { get; }
    Label TotalPages { get; }
    bool Visible { get; set; }
}

/// <summary>
/// The short pager of the search-and-edit record controls: page buttons, the current page and the
/// number of pages.
/// </summary>
public interface IPaginationShort
{
    TextBox CurrentPage { get; }
    ImageButton FirstPage { get; }
    ImageButton LastPage { get; }
    ImageButton NextPage { get; }
    LinkButton PageSizeButton { get; }
    ImageButton PreviousPage { get; }
    Label TotalPages { get; }
    bool Visible { get; set; }
}

}
