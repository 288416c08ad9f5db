/*
 * Subclass of BaseBugsSummarySqlTable that adds only an empty parameterless constructor.
 */
using System.Data.SqlTypes;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using BaseClasses.Data;


namespace velnelio.Data
{
public class BugsSummarySqlTable : BaseBugsSummarySqlTable
{

	public BugsSummarySqlTable()
	{	
	}

}


}
