/*
 * Building stats held as plain ints: id, type, level and maximum.
 */
namespace Velmedex
{
    public class StatBatiment
    {
        public int id;
        public int type;
        public int level;
        public int maxLevel;
    }
}
