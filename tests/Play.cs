using System;
using System.IO;
using FarmStart;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FarmTests
{
    /// <summary>
    /// Drives the start as a player would: boots it, runs its commands and reads objects by path.
    /// </summary>
    public static class Play
    {
        public static StringWriter Output = new StringWriter();

        public static void Boot(bool online = false)
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Host.Boot(online, false);
            Output = new StringWriter();
        }

        /// <summary>
        /// Boots, goes through the map and starts level n with its goals panel closed.
        /// </summary>
        public static void Level(int n)
        {
            Boot();
            Run("press Canvas/PlayButton Press", "press LevelManager GoToLevel " + n, "press UI/Goals/Start Press");
        }

        public static string Run(params string[] lines)
        {
            Output = new StringWriter();
            Commands commands = new Commands(Output);
            foreach (string line in lines)
                commands.Run(line);
            return Output.ToString();
        }

        public static T Get<T>(string path) where T : Component
        {
            return EngineHost.FindPath(path).GetComponent<T>();
        }

        public static Mapper Mapper => Camera.main.GetComponent<Mapper>();
    }
}
