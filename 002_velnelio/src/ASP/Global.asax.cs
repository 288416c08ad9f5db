namespace ASP {
/// <summary>
/// The type the pages give their ApplicationInstance: the site's application class.
/// </summary>
public class global_asax : velnelio.Global {
}
}
