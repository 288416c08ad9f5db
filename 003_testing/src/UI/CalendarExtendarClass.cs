namespace testing.UI
{
	// Calendar pop-up attached to a date text box. The pages only declare it; it renders no
	// markup of its own, so the text box is typed into directly.
	public class CalendarExtendarClass : System.Web.UI.Control
	{
	}
}
