/*
 * Tests walk UserXml through the order Program.Main is expected to follow: InitUserXmlFile copies
 * the shipped default when no user file exists, InitTempXmlFile makes a working copy,
 * IsTempXmlChanged compares the two, UpdateUserXmlFile copies the working file over the user file,
 * and DeleteTempXmlFile removes the working file. CreateFiles skips the init steps by writing both
 * files with chosen text. Each test builds its own UserXml after the constructor has redirected
 * the settings folder.
 */
using System;
using System.IO;
using Xunit;

namespace ThinkBoardMenu.Tests
{
    /// <summary>
    /// UserXml as Program.Main uses it. Each test gets a fresh ApplicationData folder (Mono reads
    /// XDG_CONFIG_HOME) and runs from the exe's folder, so these tests stay in one class.
    /// </summary>
    public class UserXmlTests : IDisposable
    {
        /// <summary>
        /// Random folder under the temp path; Dispose deletes it recursively, along with every file
        /// a test wrote there.
        /// </summary>
        private readonly string configHome;
        /// <summary>
        /// May be null when the variable was unset; passing null back in Dispose removes the
        /// variable again.
        /// </summary>
        private readonly string oldConfigHome;
        private readonly string oldDirectory;

        public UserXmlTests()
        {
            configHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(configHome);
            oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            oldDirectory = Directory.GetCurrentDirectory();
            // Must happen before any UserXml is built, since FirstStart asserts UserSettingXml
            // lies under configHome.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(configHome, true);
        }

        /// <summary>
        /// The user file's folder is created first because the fresh config home starts empty.
        /// </summary>
        private static UserXml CreateFiles(string user, string temp)
        {
            UserXml setting = new UserXml();
            Directory.CreateDirectory(Path.GetDirectoryName(setting.UserSettingXml));
            File.WriteAllText(setting.UserSettingXml, user);
            File.WriteAllText(setting.TempSettingXml, temp);
            return setting;
        }

        [Fact]
        public void FirstStartCopiesShippedDefaultToUserAndWorkingFiles()
        {
            UserXml setting = new UserXml();

            Assert.StartsWith(configHome, setting.UserSettingXml);
            Assert.False(File.Exists(setting.UserSettingXml));
            Assert.True(setting.InitUserXmlFile());
            Assert.Equal(File.ReadAllBytes(setting.DefaultSettingXml), File.ReadAllBytes(setting.UserSettingXml));

            Assert.True(setting.InitTempXmlFile());
            Assert.Equal(File.ReadAllBytes(setting.UserSettingXml), File.ReadAllBytes(setting.TempSettingXml));
            Assert.False(setting.IsTempXmlChanged());
        }

        [Fact]
        public void IsTempXmlChangedFindsAnyDifference()
        {
            Assert.False(CreateFiles("<Menu />", "<Menu />").IsTempXmlChanged());
            // A trailing newline and a truncated tag both count as changes, so the comparison is
            // exact rather than whitespace-tolerant or prefix-based.
            Assert.True(CreateFiles("<Menu />", "<Menu/>>").IsTempXmlChanged());
            Assert.True(CreateFiles("<Menu />", "<Menu />\n").IsTempXmlChanged());
            Assert.True(CreateFiles("<Menu />", "<Menu ").IsTempXmlChanged());
        }

        [Fact]
        public void ComparisonErrorReachesCallerAndReleasesUserFile()
        {
            UserXml setting = CreateFiles("<Menu />", "<Menu />");
            File.Delete(setting.TempSettingXml);

            // A missing working file surfaces as FileNotFoundException rather than as a false
            // result.
            Assert.Throws<FileNotFoundException>(() => setting.IsTempXmlChanged());
            // Mono refuses this write with a sharing violation while the user file is still open.
            File.WriteAllText(setting.UserSettingXml, "<Menu><User /></Menu>");
        }

        [Fact]
        public void SavedEditsReplaceUserFileAndWorkingFileIsDeleted()
        {
            UserXml setting = CreateFiles("<Menu />", "<Menu><Item /></Menu>");

            Assert.True(setting.UpdateUserXmlFile());
            Assert.Equal("<Menu><Item /></Menu>", File.ReadAllText(setting.UserSettingXml));
            // The files now match, showing the update copied the working file's content over the
            // user file.
            Assert.False(setting.IsTempXmlChanged());

            Assert.True(setting.DeleteTempXmlFile());
            Assert.False(File.Exists(setting.TempSettingXml));
            Assert.True(File.Exists(setting.UserSettingXml));
        }

        [Fact]
        public void ExistingUserAndWorkingFilesAreKept()
        {
            UserXml setting = CreateFiles("<Menu><User /></Menu>", "<Menu><Earlier /></Menu>");

            // With both files present, the init calls still return true but overwrite neither.
            Assert.True(setting.InitUserXmlFile());
            Assert.Equal("<Menu><User /></Menu>", File.ReadAllText(setting.UserSettingXml));
            Assert.True(setting.InitTempXmlFile());
            Assert.Equal("<Menu><Earlier /></Menu>", File.ReadAllText(setting.TempSettingXml));
        }
    }
}
