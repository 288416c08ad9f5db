namespace velnelio.UI
{
/// <summary>
/// A button of the site's theme: the pages and controls attach their Click handlers to Button.
/// </summary>
public interface IThemeButton
{
       System.Web.UI.WebControls.LinkButton Button
        {
            get;
        }

       bool Visible
        {
            get; set;
        }
}

}
