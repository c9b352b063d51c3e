// Stand-in for the Boo.Lang runtime that UnityScript-converted code calls (not served by NuGet).
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Joins the two values as text.
        public static object op_Addition(object lhs, object rhs) { return "" + lhs + rhs; }
    }
}
