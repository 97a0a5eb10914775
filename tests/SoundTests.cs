/*
 * Checks the SoundManager: click volumes on quick repeats and by camera distance, sound and music
 * mutes that last through a reboot, and music fades between the farm and map tracks. Also checks
 * that when a clip key appears twice, the first clip is kept. Played clips are read back from the
 * AudioSource's oneShots list.
 */
using System.Linq;
using FarmStart;
using UnityEngine;
using Xunit;

namespace FarmTests
{
    public class SoundTests
    {
        static AudioSource Src(string path = "SoundManager") => Play.Get<AudioSource>(path);

        [Fact]
        public void ClicksPlayUntilMutedAcrossARestartAndMusicSwitches()
        {
            Play.Level(1);
            // Level 1 plays the farm track and not the map track.
            Assert.True(Src("SoundManager/FarmMusic").isPlaying);
            Assert.False(Src("SoundManager/MapMusic").isPlaying);
            // A repeat within the clip's delai plays at 30 %, after it at full volume.
            Play.Run("wait 1", "press UI/Pause/Resume Press", "press UI/Pause/Resume Press", "wait 1", "press UI/Pause/Resume Press");
            Assert.Equal(new[] { 1f, 0.3f, 1f }, Src().oneShots.TakeLast(3).Select(s => s.volume));
            // Far from the camera: the distance curve (0.22) times the zoom's master volume (0.81).
            Play.Run("press SoundManager SetCameraMVolume 2.5", "press SoundManager Play ClickNormal 300,0,0");
            Assert.InRange(Src().oneShots.Last().volume, 0.17f, 0.19f);

            // The pause panel's Sound and Music buttons mute both; the list is then cleared so
            // that only later clicks are counted.
            Play.Run("press UI/Pause/Sound Press", "press UI/Pause/Music Press", "wait 1");
            Src().oneShots.Clear();
            Play.Run("press UI/Pause/Resume Press");
            Assert.Empty(Src().oneShots);
            // Boots again with the second flag set, which Play.Boot never passes, then returns to
            // level 1 by hand; the mute is still in effect.
            Host.Boot(false, true);
            Play.Run("press Canvas/PlayButton Press", "press LevelManager GoToLevel 1", "press UI/Goals/Start Press");
            Assert.Empty(Src().oneShots);
            Assert.True(SoundManager.GetMuteMusicValue() && Src("SoundManager/FarmMusic").mute);

            Play.Run("press SoundManager SwitchMusic Map", "wait 1");
            // One second into the switch, the map track is partway up at between 0.2 and 0.4
            // volume; two seconds later the farm track has stopped.
            Assert.InRange(Src("SoundManager/MapMusic").volume, 0.2f, 0.4f);
            Play.Run("wait 2");
            Assert.False(Src("SoundManager/FarmMusic").isPlaying);
            Play.Run("press SoundManager StopMusic");
            Assert.False(Src("SoundManager/MapMusic").isPlaying);
            Play.Run("press SoundManager SwitchMusic Farm", "wait 3"); // no current track: it only fades in
            Assert.True(Src("SoundManager/FarmMusic").volume > 0.2f);
        }

        [Fact]
        public void DuplicateClipKeyKeptOnce()
        {
            Play.Boot();
            // The booted SoundManager object is removed before a new one is built with two clips
            // under the key SFX.Error.
            Object.DestroyImmediate(Src().gameObject);
            AudioClip first = AudioClip.Create("first", 10, 1, 10, false);
            // The clips and an empty source list are assigned between BeginLoad and EndLoad,
            // before loading completes.
            EngineHost.BeginLoad();
            SoundManager sounds = new GameObject("Sounds").AddComponent<SoundManager>();
            sounds.clips = new[] { new SoundFX.Clip { name = SFX.Error, audioClip = first }, new SoundFX.Clip { name = SFX.Error, audioClip = AudioClip.Create("second", 10, 1, 10, false) } };
            sounds.sources = new MusicFX.BgMusic[0];
            EngineHost.EndLoad();
            SoundManager.Play(SFX.Error);
            // The clip played is the first one registered under the key.
            Assert.Same(first, sounds.GetComponent<AudioSource>().oneShots.Single().clip);
        }
    }
}
