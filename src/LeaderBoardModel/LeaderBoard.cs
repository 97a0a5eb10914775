/*
 * Wraps a list of Friend entries, which stays null until something assigns it.
 */
using System.Collections.Generic;

namespace LeaderBoardModel
{
    public class LeaderBoard
    {
        public List<Friend> friends;
    }
}
