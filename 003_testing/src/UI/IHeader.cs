/*
 * Describes a page header to code that does not know its concrete class: read-only properties for
 * its divider, logo and side images, the sign-in link and sign-in bar buttons and the user status
 * label, plus a settable Visible flag.
 */
using System.Web.UI.WebControls;

namespace testing.UI
{
public interface  IHeader
{

       System.Web.UI.WebControls.Image Divider1
        {
            get;
        }

       System.Web.UI.WebControls.Image Divider2
        {
            get;
        }

       System.Web.UI.WebControls.Image Divider3
        {
            get;
        }

       System.Web.UI.WebControls.Image LeftImage
        {
            get;
        }

       System.Web.UI.WebControls.Image PageHeader__Logo
        {
            get;
        }

       System.Web.UI.WebControls.LinkButton SignIn
        {
            get;
        }

       System.Web.UI.WebControls.Image SignInBarPrintButton
        {
            get;
        }

       System.Web.UI.WebControls.ImageButton SignInBarSetLanguageButton
        {
            get;
        }

       System.Web.UI.WebControls.ImageButton SIOImage
        {
            get;
        }

       System.Web.UI.WebControls.Label UserStatusLbl
        {
            get;
        }

       bool Visible
        {
            get; set;
        }

}

}
