/*
 * Gives the owning record control typed access to a smaller pager through IPaginationShort: the
 * same lookups as Pagination, without the page size box and the item count. Each property searches
 * this control's tree for the ID in its string and casts the result, so the markup must keep those
 * IDs and control types. Visible comes from the inherited control class, and no paging state is
 * held here.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

using BaseClasses.Utils;

namespace velnelio.UI
{
// Code behind file for the PaginationShort.ascx User Control example:
// <example>
// <uc:PaginationShort runat="server" id="TaskPagination"/>
// </example>

/// <summary>
/// The short pager of the search-and-edit pages. The table or record control it belongs to handles its buttons.
/// </summary>
public class PaginationShort : BaseApplicationUserControl, IPaginationShort
{
    protected ImageButton _FirstPage;

    protected ImageButton _PreviousPage;

    protected TextBox _CurrentPage;

    protected Label _TotalPages;

    protected ImageButton _NextPage;

    protected ImageButton _LastPage;

    protected LinkButton _PageSizeButton;

#region Public Properties

    /// <summary>
    /// Design-time metadata only; run-time behaviour comes entirely from the getter.
    /// </summary>
    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ImageButton FirstPage
    {
        get
        {
            // Searched anew on each read, so keep the reference when using the control repeatedly.
            return (ImageButton)MiscUtils.FindControlRecursively(this, "_FirstPage");
        }
    }

    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ImageButton PreviousPage
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "_PreviousPage");
        }
    }

    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public TextBox CurrentPage
    {
        get
        {
            // The user-typed page number, posted back as text that the reader must parse; it may
            // be empty or not a number.
            return (TextBox)MiscUtils.FindControlRecursively(this, "_CurrentPage");
        }
    }

    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Label TotalPages
    {
        get
        {
            // Display only, and the only Label here, since this pager has no TotalItems.
            return (Label)MiscUtils.FindControlRecursively(this, "_TotalPages");
        }
    }

    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ImageButton NextPage
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "_NextPage");
        }
    }

    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ImageButton LastPage
    {
        get
        {
            return (ImageButton)MiscUtils.FindControlRecursively(this, "_LastPage");
        }
    }

    [Bindable(true), Category("Behavior"), DefaultValue(""), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public LinkButton PageSizeButton
    {
        get
        {
            // Present here as in Pagination, though this pager has no PageSize text box beside it.
            return (LinkButton)MiscUtils.FindControlRecursively(this, "_PageSizeButton");
        }
    }
#endregion
}

}
