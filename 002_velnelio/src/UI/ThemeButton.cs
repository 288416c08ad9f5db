/*
 * Exposes the inner LinkButton with ID _Button, found in the control tree on each read, so pages
 * attach Click handlers through IThemeButton; Visible is inherited.
 */
using System;
using System.Web.UI.WebControls;

using BaseClasses.Utils;

namespace velnelio.UI
{
  // Code behind file for the ThemeButton.ascx User Control example:
  // <example>
  // <uc:ThemeButton runat="server" id="OKButton"/>
  // </example>
  public class ThemeButton : BaseApplicationUserControl, IThemeButton
  {
    protected LinkButton _Button;

    [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Behavior"), System.ComponentModel.NotifyParentProperty(true), System.ComponentModel.DefaultValue(""), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public LinkButton Button
    {
      get
      {
        // The cast throws if the control with that ID is not a LinkButton.
        return (LinkButton) MiscUtils.FindControlRecursively(this, "_Button");
      }
    }
  }
}
