// Stand-in for the runtime library's helper reached as BasePage.SystemUtils: GetUserID() gives the id of
// the signed-in user ("" when nobody is signed in), used to pre-fill user fields of add forms.
namespace BaseClasses.Utils
{
    public class SystemUtils
    {
        public string GetUserID()
        {
            string id = new SecurityControls().GetUserID();
            return id == null ? "" : id;
        }
    }
}
