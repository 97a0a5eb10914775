/*
 * Level and maximum level only, as ints, with no id or type.
 */
namespace Velmedex
{
    public class StatBtimentFix
    {
        public int level;
        public int maxLevel;
    }
}
