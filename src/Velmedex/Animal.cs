/*
 * Plain data pair: an animal type number and how many of it.
 */
namespace Velmedex
{
    public class Animal
    {
        public int type;
        public int quantity;
    }
}
