/*
 * Tests UpgradeStatus and ProfileInfo against files in a separate temporary folder for each test
 * instance. The constructor points PERSISTENT_DATA_PATH at that folder. Dispose clears the
 * variable and deletes the folder with its contents. xUnit builds a new instance for every test,
 * so each test starts without saved data.
 */
using System;
using System.IO;
using TelriFen;
using Xunit;
using UpgradeType = TelriFen.UpgradeBase.UpgradeType;
using UpgradeLevel = TelriFen.UpgradeBase.UpgradeLevel;

namespace Game.Tests
{
    public class UpgradeStatusTests : IDisposable
    {
        /// <summary>
        /// The "N" format writes the GUID as 32 hex digits without hyphens, giving a unique folder
        /// name.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "upgrades-" + Guid.NewGuid().ToString("N"));

        public UpgradeStatusTests()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void InitReadsCostsAndDurationsFromTheResourceAtLevelZero()
        {
            var status = new UpgradeStatus();
            // With no saved file, Init must load the values from the resource and set every
            // upgrade at level zero.
            Assert.True(status.Init());

            Assert.Equal(UpgradeLevel.Zero, status.GetUpgradeLevel(UpgradeType.LaddooBlaster));
            Assert.Equal(1000, status.UpgradeEntries[(int)UpgradeType.LaddooBlaster, 0].Cost);
            Assert.Equal(5f, status.GetDuration(UpgradeType.LaddooBlaster));
            Assert.Equal(10f, status.GetDuration(UpgradeType.DoubleBonus));
            Assert.Equal(5f, status.GetDuration(UpgradeType.Start));
        }

        [Fact]
        public void LevelsAreSavedToUpgradesDataAndReadBack()
        {
            var status = new UpgradeStatus();
            status.Init();
            status.OnUpgradeLeveledUp(UpgradeType.DoubleBonus, UpgradeLevel.Two);
            // The saved level is written as a Level attribute on an element named after the
            // upgrade type.
            status.WriteUpgradeStatusToFile();
            Assert.Contains("<DoubleBonus Level=\"2\" />", File.ReadAllText(Path.Combine(folder, "upgradesdata.xml")));

            var reread = new UpgradeStatus();
            reread.Init();
            Assert.Equal(UpgradeLevel.Two, reread.GetUpgradeLevel(UpgradeType.DoubleBonus));
            // A fresh instance must pick up level two from the file, and the duration then changes
            // from 10 s at level zero to 14 s. Upgrades that were not saved stay at zero.
            Assert.Equal(14f, reread.GetDuration(UpgradeType.DoubleBonus));
            Assert.Equal(UpgradeLevel.Zero, reread.GetUpgradeLevel(UpgradeType.LaddooBlaster));
        }

        [Fact]
        public void ProfileKeepsTheKaliaAndRajuFlagsThroughAReadAndASave()
        {
            string file = Path.Combine(folder, "profiledata.xml");
            Directory.CreateDirectory(folder);
            // Seeds the profile file with both flags set before reading it.
            File.WriteAllText(file, "<root><Kalia>1</Kalia><Raju>1</Raju></root>");

            var profile = new ProfileInfo();
            profile.ReadProfileInfo();
            // Writing the profile back must keep both flags read from the file.
            profile.WriteProfileInfo();
            string saved = File.ReadAllText(file);
            Assert.Contains("<Kalia>1</Kalia>", saved);
            Assert.Contains("<Raju>1</Raju>", saved);
        }
    }
}
