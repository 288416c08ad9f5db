/*
 * Describes a menu control as a fixed set of entries, each exposed twice: as a plain
 * IMenu_ItemVertical and as an IMenu_Item_HighlightedVertical with the same name plus a Hilited
 * suffix. Callers reach each entry's LinkButton and Visible flag through these getters. They can
 * also hide the whole menu through Visible. Nothing here decides which member of a pair is shown;
 * that is left to the implementing control and its callers.
 */
#region "Imports"

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Security;

using testing;
using testing.Business;
using testing.Data;

#endregion

namespace testing.UI
{
public interface IMenu
{

       /// <summary>
       /// Entries come in pairs, so adding a menu entry means adding both the plain getter and its
       /// Hilited partner, and every implementing class must then supply both.
       /// </summary>
       IMenu_ItemVertical Add_UserMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical Add_UserMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical BugsSummaryMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical BugsSummaryMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical PriorityLevelMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical PriorityLevelMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical Roles1MenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical Roles1MenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical RolesMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical RolesMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical StatusMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical StatusMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical Submit_BugMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical Submit_BugMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical UsersMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical UsersMenuItemHilited
        {
            get;
        }


       IMenu_ItemVertical Web_ReportMenuItem
        {
            get;
        }


       IMenu_Item_HighlightedVertical Web_ReportMenuItemHilited
        {
            get;
        }


       /// <summary>
       /// Settable, unlike the item getters, so the menu as a whole can be hidden or shown.
       /// </summary>
       bool Visible
        {
            get; set;
        }

}

}
