using System.Web.UI.WebControls;

namespace buglog.UI
{
	/// <summary>
	/// The pager of the table controls: page buttons, the page-size box and its button, and the
	/// page and item counts.
	/// </summary>
	public interface IPagination
	{
		ImageButton FirstPage { get; }

		ImageButton PreviousPage { get; }

		ImageButton NextPage { get; }

		ImageButton LastPage { get; }

		LinkButton PageSizeButton { get; }

		TextBox CurrentPage { get; }

		TextBox PageSize { get; }

		Label TotalItems { get; }

		Label TotalPages { get; }
	}
}
