/*
 * Reads every Level*.txt file in the project's Resources/Config folder into a Stage with Json.NET.
 * For each file it checks that there are missions and that every building, shop item, starting
 * animal and mission uses a value defined in the game's enums.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Velmedex;
using Xunit;

namespace FarmTests
{
    public class LevelFilesTests
    {
        [Fact]
        public void EveryShippedLevelNamesKnownTypes()
        {
            // Climbs four folders up from the test output directory, so this path depends on the
            // build output staying four levels below the project root.
            string folder = Path.Combine(AppContext.BaseDirectory, "../../../../Assets/Resources/Config");
            string[] files = Directory.GetFiles(folder, "Level*.txt");
            // Exactly five level files are expected, so adding or removing one fails this assert.
            Assert.Equal(5, files.Length);
            foreach (string file in files)
            {
                Stage stage = JsonConvert.DeserializeObject<Stage>(File.ReadAllText(file));
                Assert.NotEmpty(stage.missions);
                foreach (StatBatiment building in stage.buildings)
                    Assert.True(Enum.IsDefined(typeof(BuildingType), building.type), file);
                foreach (int item in stage.shopItems)
                    Assert.True(Enum.IsDefined(typeof(ItemType), item), file);
                foreach (Animal animal in stage.initAnimals)
                    Assert.True(Enum.IsDefined(typeof(AnimalType), animal.type), file);
                foreach (Mission mission in stage.missions)
                {
                    Assert.True(Enum.IsDefined(typeof(MissionAction), mission.action), file);
                    // A mission type passes if it is -1 or defined in any one of the four enums.
                    // Each assert carries the file path as its message.
                    Assert.True(mission.type == -1 || Enum.IsDefined(typeof(ItemType), mission.type) || Enum.IsDefined(typeof(AnimalType), mission.type)
                        || Enum.IsDefined(typeof(BirdType), mission.type) || Enum.IsDefined(typeof(DogType), mission.type), file);
                }
            }
        }
    }
}
