/*
 * Mission data held as three plain ints, with no behaviour.
 */
namespace Velmedex
{
    public class Mission
    {
        public int type;
        public int quantity;
        public int action;
    }
}
