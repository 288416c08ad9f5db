using System.Web;

namespace buglog
{
	/// <summary>
	/// The application class of the buglog site (Global.asax). All its behaviour is inherited
	/// from BaseClasses.Global.
	/// </summary>
	public class Global : BaseClasses.Global
	{
	}
}

namespace ASP
{
	/// <summary>
	/// The type the pages give their ApplicationInstance property: the site's application class.
	/// </summary>
	public class global_asax : buglog.Global
	{
	}
}
