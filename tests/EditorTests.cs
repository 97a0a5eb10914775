using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace FarmTests
{
    public class EditorTests
    {
        static InputField F(string name) => Play.Get<InputField>("UI/LevelEditor/" + name);
        static string Id(int i) => Play.Get<Text>("UI/LevelEditor/mis_id_" + i).text;

        [Fact]
        public void SaveThenLoadGivesTheFieldsBackAndTheLevelStarts()
        {
            Play.Level(2);
            Play.Run("press UI/Load Press");
            Transform panel = Play.Get<LevelGenerator>("UI/LevelEditor").transform;
            Assert.Equal(Vector3.one, panel.localScale);
            // Values read from the level 2 file: 250 starting gold and mission ids 100, 13 and -1.
            Assert.Equal(new[] { "250", "100", "13", "-1" }, new[] { F("initGold").text, Id(1), Id(2), Id(3) });

            Play.Run("press UI/LevelEditor/initGold SetTextWithoutNotify 777", "press UI/LevelEditor/goldTime SetTextWithoutNotify abc");
            F("silverTime").text = "";
            InputField[] fields = panel.GetComponentsInChildren<InputField>();
            string[] saved = fields.Select(f => f.text).ToArray();
            // Expected after reload: fields 0 and 1 come back as "0", field 14 is empty, and every
            // other field is as typed.
            saved[0] = saved[1] = "0";
            saved[14] = ""; // mis_3: the coin mission (id "-1") is left out
            Play.Run("press UI/LevelEditor/Save Press", "press UI/LevelEditor/Close Press");
            // Close hides the panel by scaling it to zero, and Load shows it again at one.
            Assert.Equal(Vector3.zero, panel.localScale);

            // Fields are cleared so that the check below proves Load refilled them.
            foreach (InputField f in fields)
                f.text = "";
            Play.Run("press UI/Load Press");
            Assert.Equal(saved, fields.Select(f => f.text));
            Assert.Equal("100", Id(1));

            Play.Run("press GameManager RestartLevel", "press UI/Goals/Start Press");
            Assert.Equal(777, Play.Mapper.gameManager.Gold);
            // Two missions remain because the coin mission was left out.
            Assert.Equal(2, Play.Mapper.missionManager.missions.Count);

            GlobalScript.Instance.levelNumber = 6; // no file yet: the editor opens as it is
            Play.Run("press UI/LevelEditor/Close Press", "press UI/Load Press");
            Assert.Equal(Vector3.one, Play.Get<LevelGenerator>("UI/LevelEditor").transform.localScale);
        }
    }
}
