/*
 * Tests whether an A2CounterMode value shares any set bit with a flag.
 */
namespace SyreLix
{
    public static class A2CounterModeExtensions
    {
        public static bool HasFlag(this A2.A2CounterMode value, A2.A2CounterMode flag)
        {
            // One overlapping bit is enough, so a zero flag yields false.
            return (value & flag) != 0;
        }
    }
}
