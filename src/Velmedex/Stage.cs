/*
 * Holds one level's configuration as public fields that Newtonsoft.Json writes and reads by name,
 * so renaming a field changes the key expected in saved level files.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Velmedex
{
    public class Stage
    {
        public StatBatiment[] buildings;
        public StatBtimentFix waterwell;
        public StatBtimentFix warehouse;
        public StatBtimentFix transporter;
        public StatBtimentFix shop;
        public int[] shopItems;
        public int[] birds;
        public Mission[] missions;
        public Animal[] initAnimals;
        public int initialGold;
        public int goldTime;
        public int silverTime;
        public int bronzeTime;
        public int goldGems;
        public int silverGems;
        public int bronzeGems;
        public int finisheGems;
        public Condition[] conditions;

    }
}
