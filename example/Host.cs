// The start's engine part: registers the scenes, sets the network and the stand-in Facebook
// account, and loads "Connect" first.
using System;
using System.IO;
using System.Linq;
using BestHTTP;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FarmStart
{
    /// <summary>
    /// Sets up a fresh session (state, working folder, network, account, scenes) and builds the
    /// objects every scene shares.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Folder beside the program that holds friends.txt and the picture files it names.
        /// </summary>
        public static string OnlineFolder => Path.Combine(AppContext.BaseDirectory, "Online");

        /// <summary>
        /// Unless editLevels is set, the game works in a copy of Assets in a fresh folder, so
        /// LevelGenerator.Save leaves the shipped level files as they are.
        /// </summary>
        public static void Boot(bool online, bool editLevels)
        {
            // Engine, events, account and recorded HTTP requests are reset first, so a new Boot
            // starts with none of the earlier session's state.
            EngineHost.Reset(true);
            EventManager.Reset();
            FB.Reset();
            HTTPRequest.Sent.Clear();
            if (!editLevels)
            {
                // A random folder name gives each run its own copy, so no earlier run's files are
                // overwritten.
                string work = Path.Combine(Path.GetTempPath(), "farmstart-" + Guid.NewGuid().ToString("N"));
                CopyFolder(Path.Combine(FindRoot(), "Assets"), Path.Combine(work, "Assets"));
                // After this, relative paths such as PlayerPrefs.json below resolve inside the
                // copy.
                Directory.SetCurrentDirectory(work);
            }
            // Resolved after the folder change, so saved preferences land in the copy unless
            // editLevels is set.
            PlayerPrefs.FilePath = Path.GetFullPath("PlayerPrefs.json");
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            if (online)
            {
                string[][] account = File.ReadAllLines(Path.Combine(OnlineFolder, "friends.txt"))
                    .Where(l => !l.StartsWith("#")).Select(l => l.Split(';')).ToArray();
                FB.UserId = account[0][0];
                FB.FirstName = account[0][1];
                FB.PictureUrl = "file://" + Path.Combine(OnlineFolder, account[0][2]);
                foreach (string[] friend in account.Skip(1))
                    FB.InvitableFriends.Add(new FBFriend { id = friend[0], name = friend[1], pictureUrl = Path.Combine(OnlineFolder, friend[2]) });
            }
            // Each scene name is tied to the method that builds it before the first LoadScene asks
            // for "Connect".
            SceneManager.RegisterScene("Connect", ConnectScene.Build);
            SceneManager.RegisterScene("Map", MapScene.Build);
            SceneManager.RegisterScene("Game", GameScene.Build);
            SceneManager.LoadScene("Connect");
        }

        /// <summary>
        /// The folder holding Assets: the working folder or one of its parents.
        /// </summary>
        private static string FindRoot()
        {
            // The working folder is tried first, then the program's folder, each walking up
            // through its parents. The first folder containing Assets/Resources wins.
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources")))
                        return dir.FullName;
                }
            }
            throw new DirectoryNotFoundException("Assets/Resources not found");
        }

        /// <summary>
        /// Copies recursively. File.Copy does not overwrite, which is no issue here because Boot
        /// always copies into a new folder.
        /// </summary>
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        /// <summary>
        /// The objects every scene holds: the main camera, GlobalScript and SoundManager (the
        /// copies after the first destroy themselves).
        /// </summary>
        public static GameObject Common()
        {
            GameObject camera = Make.Obj("MainCamera", null, 0, 0, -10);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            GlobalScript global = Make.Obj<GlobalScript>("GlobalScript");
            global.specialLevels = new[] { 3, 5 };
            GameObject sound = Make.Obj("SoundManager");
            sound.AddComponent<AudioSource>();
            SoundManager manager = sound.AddComponent<SoundManager>();
            manager.hearPerDistance = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            SFX[] names = (SFX[])Enum.GetValues(typeof(SFX));
            // Each SFX value gets its own silent clip: 22050 samples, one channel, at 44100 Hz,
            // which is half a second. Each clip has a maxPlayNumber of 2 and a volume of 1.
            manager.clips = names.Select(n => new SoundFX.Clip { name = n, audioClip = AudioClip.Create(n.ToString(), 22050, 1, 44100, false), maxPlayNumber = 2, volume = 1 }).ToArray();
            // Two music sources, Map and Farm, each on its own child object under SoundManager.
            manager.sources = new[] { MFX.Map, MFX.Farm }.Select(n => new MusicFX.BgMusic
            {
                name = n,
                audioSource = Make.Obj(n + "Music", sound.transform).AddComponent<AudioSource>(),
                Volume = 0.6f
            }).ToArray();
            return camera;
        }
    }
}
