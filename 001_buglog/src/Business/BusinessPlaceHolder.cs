/*
 * Declares an empty public class with an empty constructor in the buglog.Business namespace.
 */
namespace buglog.Business
{
	public class BusinessPlaceHolder
	{
		public BusinessPlaceHolder()
		{
		}
	}
}
