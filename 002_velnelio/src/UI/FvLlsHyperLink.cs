namespace velnelio.UI
{
	/// <summary>
	/// The link the forms show beside a foreign key dropdown (e.g. UserId1FvLlsHyperLink); its text
	/// and address are set in the view.
	/// </summary>
	public class FvLlsHyperLink : System.Web.UI.WebControls.HyperLink
	{
	}
}
