/*
 * Exposes the current request's profile as a typed DefaultProfile property on the application
 * class.
 */
using System.Web;

namespace ASP {
public partial class global_asax : testing.Global {
  protected System.Web.Profile.DefaultProfile Profile {
    get {
      return ((System.Web.Profile.DefaultProfile)(Context.Profile));
    }
  }
}
}
