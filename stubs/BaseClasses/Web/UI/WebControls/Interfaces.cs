// Stand-in for the runtime library's BaseClasses.Web.UI.WebControls.IThemeButton and IPaginationShort:
// the interfaces of the theme button and short pager user controls, as the table controls use them.
using System.Web.UI.WebControls;

namespace BaseClasses.Web.UI.WebControls
{
    public interface IThemeButton
    {
        LinkButton Button { get; }
    }

    public interface IPaginationShort
    {
        TextBox CurrentPage { get; }
        ImageButton FirstPage { get; }
        ImageButton LastPage { get; }
        ImageButton NextPage { get; }
        LinkButton PageSizeButton { get; }
        ImageButton PreviousPage { get; }
        Label TotalPages { get; }
    }
}
