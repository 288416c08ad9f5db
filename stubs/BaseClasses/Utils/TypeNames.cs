// Part of the runtime library stand-in (BaseClasses.Utils): resolves the class names the generated code
// gives as "ns.Type, App_Code" (the site assembly of old) by the type name part among the loaded
// assemblies, since each site's assembly keeps its own name.
using System;
using System.Reflection;

namespace BaseClasses.Utils
{
    internal static class TypeNames
    {
        public static Type Resolve(string name)
        {
            string typeName = name.Split(',')[0].Trim();
            Type type = Type.GetType(typeName);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = asm.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
