/*
 * Row type that each repeater item is cast to; binding, saving and deletion are inherited.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;
using velnelio.Business;


namespace velnelio.UI.Controls.TestResultsWebReport
{
public class TestResultsTableControlRow : BaseTestResultsTableControlRow
{
}
  
}
