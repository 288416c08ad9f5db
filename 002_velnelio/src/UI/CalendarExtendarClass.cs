namespace velnelio.UI
{
	/// <summary>
	/// The date picker the forms attach to their date text boxes (e.g. StartedDateCalendarExtender).
	/// </summary>
	public class CalendarExtendarClass : AjaxControlToolkit.CalendarExtender
	{
	}
}
