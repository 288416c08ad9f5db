// This is required so that TypeGen will find the Projectname.Data namespace.


namespace buglog.Data
{
	/// <summary>
	/// This class has no members. It exists only so the buglog.Data namespace contains a type.
	/// </summary>
	public class DataPlaceHolder
	{
		public DataPlaceHolder()
		{
		}
	}
}
