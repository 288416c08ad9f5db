/*
 * Backs a footer user control that binds its data inside a database transaction on the first
 * request, and rebinds on a postback only when the posted event target is ChildWindowPostBack. The
 * constructor attaches the Init and Load handlers. Page_Load then sends the first request to
 * LoadData, while the rebind path handles postbacks. Both paths wrap DataBind between
 * DbUtils.StartTransaction and EndTransaction and turn any exception into a script alert. Two
 * static web methods return popup data as object arrays, one holding an HTML-encoded field value
 * and the other an image tag pointing at the export page.
 */
#region Using directives

using BaseClasses.Data;
using BaseClasses.Utils;
using Shared = testing.UI;
using DataAccessLayer = testing.Data;

using System;
using System.ComponentModel;
using System.Data.OleDb; 
using System.Web;
using System.Web.Profile;
using System.Web.Services;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using Microsoft.VisualBasic;
using BaseClasses;
using BaseClasses.Data.SqlProvider;
using testing;
using testing.UI;

#endregion
  
namespace testing.UI
{
#region Footer_Class

// Code behind file for the Footer.ascx User Control example:
// <example>
// <uc:Footer runat="server" id="Footer"/>
// </example>

public class Footer : BaseApplicationUserControl, IFooter
{
    protected System.Web.UI.WebControls.Literal _Copyright;

    protected System.Web.UI.WebControls.HyperLink isd10;

#region Class Properties
    
    /// <summary>
    /// Hides the inherited Profile with a typed view; the cast throws InvalidCastException if the
    /// context profile is not a DefaultProfile.
    /// </summary>
    new protected DefaultProfile Profile {get{return (DefaultProfile)this.Context.Profile;}}

    new protected ASP.global_asax ApplicationInstance {get{return (ASP.global_asax)(this.Context.ApplicationInstance);}}

#endregion

#region Web Form Designer Generated Code 
    
    /// <summary>
    /// Hooking Init and Load in the constructor attaches both handlers before the framework raises
    /// either event for this control.
    /// </summary>
    public Footer()
    {
        Initialize();
    }
    
    public void LoadData()
    {
        LoadData_Base();
    }
    
    /// <summary>
    /// Static entry point that only delegates to GetRecordFieldValue_Base and returns its array
    /// unchanged.
    /// </summary>
    [WebMethod] 
    public static object[] GetRecordFieldValue(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetRecordFieldValue_Base(tableName, recordID, columnName, 
            title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
  
    [WebMethod] 
    public static object[] GetImage(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        return GetImage_Base(tableName, recordID, columnName, 
                    title, persist, popupWindowHeight, popupWindowWidth, popupWindowScrollBar);
    }
    
    private void Initialize()
    {
        this.Init += new EventHandler(Page_InitializeEventHandlers);
        
        this.Load += new System.EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
    }
#endregion 

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            LoadData();
        }
        else
        {
            // On a postback, data is rebound only when the posted __EVENTTARGET value is exactly
            // ChildWindowPostBack; other postbacks do no binding here.
            if (Request["__EVENTTARGET"] == "ChildWindowPostBack")
            {
                try
                {
                    DbUtils.StartTransaction();
                    DataBind();
                }
                catch (Exception _ex)
                {
                    MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", _ex.Message);
                }
                finally
                {
                    // EndTransaction sits in finally so the transaction opened above is closed
                    // even when DataBind throws.
                    DbUtils.EndTransaction();
                }
            }
        }
             
    }
    public static object[] GetRecordFieldValue_Base(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        string fieldValue = MiscUtils.GetFieldData(tableName, recordID, columnName); 
        fieldValue = NetUtils.EncodeStringForHtmlDisplay(fieldValue);
        // The array order is title, value, persist, width, height, scroll flag, so width comes
        // before height, the reverse of the parameter order.
        object[] result = new object[]{title, fieldValue, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar}; 
        return result;
    }
  
    public static object[] GetImage_Base(string tableName, string recordID, string columnName, 
        string title, bool persist, int popupWindowHeight, int popupWindowWidth, bool popupWindowScrollBar)
    {
        // Returns markup rather than a value; each query part is URL-encoded, so a record ID such
        // as a&b is sent as a%26b and stays one query parameter.
        string url = "<IMG src =\"../Shared/ExportFieldValue.aspx?Table=" + HttpUtility.UrlEncode(tableName) + "&Field=" + HttpUtility.UrlEncode(columnName) + "&Record=" + HttpUtility.UrlEncode(recordID) + "\"/>"; 
        object[] result = new object[]{title, url, persist, popupWindowWidth, popupWindowHeight, popupWindowScrollBar}; 
        return result;
    }

    public void LoadData_Base()
    {
        try
        {
            // The transaction is opened only on the first request, and the finally block tests
            // IsPostBack again so EndTransaction runs only when StartTransaction did.
            if (!IsPostBack)
            {
                DbUtils.StartTransaction();

                DataBind();
            }
            
        }
        catch (Exception _ex)
        {
            // The exception is not rethrown; its message is shown as a script alert and the page
            // goes on rendering.
            MiscUtils.RegisterJScriptAlert(this, "Page_Load_Error_Message", _ex.Message);
        }
        finally
        {
            if (!IsPostBack) 
            { 
                DbUtils.EndTransaction();
            }
        }
    }
    
#region Event Handler Delegates

#endregion
    
#region Public Properties
    
    [Bindable(true), 
        Category("Behavior"), 
        DefaultValue(""), 
        NotifyParentProperty(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.Literal Copyright
    {
        get
        {
            // Looks the literal up by ID through the control tree on every read instead of
            // returning the _Copyright field.
            return (System.Web.UI.WebControls.Literal)MiscUtils.FindControlRecursively(this, "_Copyright");
        }
    }
#endregion

    
#region ControlProperties

    public override bool Visible
    {
        get
        {
            return base.Visible;
        }
        set
        {
            base.Visible = value;
        }
    }
    #endregion
}
#endregion

} // end of namespace testing.UI
