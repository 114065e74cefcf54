// Replacement for Boo's runtime helpers (not Boo): the one that the Boo-converted AddTorque calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's ==: boxed numbers compare by value whatever their type; null equals only null.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null)
                return lhs == rhs;
            if (lhs is System.IConvertible && rhs is System.IConvertible && !(lhs is string) && !(rhs is string))
                return System.Convert.ToDouble(lhs) == System.Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }
    }
}
