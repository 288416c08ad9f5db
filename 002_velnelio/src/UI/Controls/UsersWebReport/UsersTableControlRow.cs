/*
 * Adds no members; overrides of the base row's virtual methods belong here.
 */
using BaseClasses;
using BaseClasses.Web;
using BaseClasses.Utils;
using BaseClasses.Data;
using BaseClasses.Resources;

using velnelio.Business; 
using velnelio.Data; 

namespace velnelio.UI.Controls.UsersWebReport
{
  public class UsersTableControlRow : BaseUsersTableControlRow
  {
  }
}
