// Stand-in for the runtime library's BaseClasses.Web.UI.WebControls.OptionList and CheckBoxList: list
// controls named only as `using` alias targets (001); they are the framework's radio-button and
// check-box lists.
namespace BaseClasses.Web.UI.WebControls
{
    public class OptionList : System.Web.UI.WebControls.RadioButtonList
    {
    }

    public class CheckBoxList : System.Web.UI.WebControls.CheckBoxList
    {
    }
}
