using System.Web.UI.WebControls;

namespace buglog.UI
{
	/// <summary>
	/// The short pager of the one-record-per-page controls: page buttons, the current page and the
	/// page count.
	/// </summary>
	public interface IPaginationShort
	{
		ImageButton FirstPage { get; }

		ImageButton PreviousPage { get; }

		ImageButton NextPage { get; }

		ImageButton LastPage { get; }

		LinkButton PageSizeButton { get; }

		TextBox CurrentPage { get; }

		Label TotalPages { get; }
	}
}
