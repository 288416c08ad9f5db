// Stand-in for the runtime library's BaseClasses.Utils.ApplicationExceptions: only a `using` alias
// target in the callers (001).
namespace BaseClasses.Utils
{
    public class ApplicationExceptions
    {
    }
}
