/*
 * Plain data pair of ints: an id and a level.
 */
namespace Velmedex
{
    public class Condition
    {
        public int id;
        public int level;
    }
}
