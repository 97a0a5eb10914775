/*
 * Holds one friend's leaderboard entry as public fields, with no behaviour.
 */
using UnityEngine;

namespace LeaderBoardModel
{
    public class Friend
    {
        public string id;
        public string name;
        public Sprite picture;
        public int level;
        public int stars;
        public int bestTime;
    }
}
