namespace testing.UI
{
	// Link placed next to a foreign-key dropdown that opens the large list selector
	// (../Shared/LargeListSelector.aspx) to pick the value. The pages only declare it.
	public class FvLlsHyperLink : System.Web.UI.WebControls.HyperLink
	{
	}
}
