/*
 * Checks how Settings saves and loads through its file, which is kept in a fresh temporary working
 * directory for each test. LoadShowsBox wraps Load with a timer that closes any form that opens,
 * so a test can both survive the box and assert whether it appeared.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LogAnalyzer.Tests
{
    /// <summary>
    /// Each test runs in a fresh temporary working directory, where Settings keeps its file.
    /// The tests stay in this one class since they change the working directory.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the original directory is captured
        /// before it is changed.
        /// </summary>
        private string _oldDirectory = Environment.CurrentDirectory;
        private string _directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SettingsTests()
        {
            Directory.CreateDirectory(_directory);
            // This makes the relative settings file land inside the temporary directory.
            Environment.CurrentDirectory = _directory;
        }

        public void Dispose()
        {
            // The working directory is restored before deleting, because a directory in use as the
            // current directory cannot be deleted.
            Environment.CurrentDirectory = _oldDirectory;
            Directory.Delete(_directory, true);
        }

        /// <summary>
        /// Loads the settings, closing any box that opens; returns whether one did.
        /// </summary>
        private static bool LoadShowsBox(Settings settings)
        {
            bool shown = false;
            // The Windows Forms timer ticks through a message loop. A modal box runs its own loop,
            // so the ticks fire while Load is blocked inside it. If no box opens, Load returns
            // before any tick fires.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The loop runs backwards because closing a form removes it from OpenForms and
                    // shifts the indexes.
                    for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    {
                        shown = true;
                        Application.OpenForms[i].Close();
                    }
                };
                timer.Start();
                settings.Load();
            }
            return shown;
        }

        [Fact]
        public void SaveThenLoadRestoresEveryPersistedField()
        {
            // The semicolon and comma in BehaviorXmlInputPath check that a non-list string is
            // never split. The enum has no members, so the mode is set by casting 2.
            var saved = new Settings
            {
                BehaviorXmlInputPath = "d:\\xml;x,y",
                LiveListenMode = (LiveListeMode)2,
                AssociateLogFiles = true,
                LiveListenStart = true,
                UpdateDelay = 250,
                LoggingDirectory = "d:\\log",
                InputLoggingDirectories = "d:\\a;d:\\b",
                FileContains = "app,rcu",
                FileExclude = "old",
                NumMax = 7,
                SelectedFilter = 2,
            };
            saved.Save();

            var loaded = new Settings();
            Assert.False(LoadShowsBox(loaded));
            Assert.Equal("d:\\xml;x,y", loaded.BehaviorXmlInputPath);
            Assert.Equal((LiveListeMode)2, loaded.LiveListenMode);
            Assert.True(loaded.AssociateLogFiles);
            Assert.True(loaded.LiveListenStart);
            Assert.Equal(250, loaded.UpdateDelay);
            Assert.Equal("d:\\log", loaded.LoggingDirectory);
            Assert.Equal(new[] { "d:\\a", "d:\\b" }, loaded.LogDirectories);
            Assert.Equal(new[] { "app", "rcu" }, loaded.IncludeList);
            Assert.Equal(new[] { "old" }, loaded.ExcludeList);
            Assert.Equal(7, loaded.NumMax);
            Assert.Equal(2, loaded.SelectedFilter);
        }

        [Fact]
        public void LoadWithoutFileShowsBoxAndKeepsValuesAndLists()
        {
            var settings = new Settings { InputLoggingDirectories = "e:\\a" };
            settings.Save();
            // Save has already built LogDirectories from "e:\a"; deleting the file leaves Load
            // nothing to read.
            File.Delete("LogAnalyzerSettings.xml");
            settings.InputLoggingDirectories = "e:\\b";
            settings.NumMax = 9;

            // The values set after Save survive, and the lists stay as Save left them instead of
            // being rebuilt from "e:\b".
            Assert.True(LoadShowsBox(settings));
            Assert.Equal("e:\\b", settings.InputLoggingDirectories);
            Assert.Equal(9, settings.NumMax);
            Assert.Equal(new[] { "e:\\a" }, settings.LogDirectories);
        }

        [Fact]
        public void ListsAreSplitAndRebuiltAndDefaultEmptyExcludeSurvives()
        {
            // The trailing comma shows that commas split too and that empty pieces are dropped.
            // The second Save shows that saving again does not duplicate entries.
            var saved = new Settings { InputLoggingDirectories = "c:\\a;c:\\b," };
            saved.Save();
            saved.Save();
            Assert.Equal(new[] { "c:\\a", "c:\\b" }, saved.LogDirectories);
            Assert.Empty(saved.ExcludeList);

            var loaded = new Settings { FileExclude = "x" };
            Assert.False(LoadShowsBox(loaded));
            // The saved empty exclude string overwrites "x", so an empty value survives a round
            // trip.
            Assert.Equal("", loaded.FileExclude);
            Assert.Empty(loaded.ExcludeList);
            Assert.Equal(new[] { "rcu" }, loaded.IncludeList);
        }

        [Fact]
        public void MissingOrUnreadableEntriesKeepDefaultsWhileTheRestLoad()
        {
            // UpdateDelay is stored with the wrong type, NumMax cannot be read as a number and
            // FileContains is absent. Those three keep their defaults of 1000, 3 and "rcu", while
            // SelectedFilter still loads as 4 and no box appears.
            File.WriteAllText("LogAnalyzerSettings.xml",
                "<ObjectStore>" +
                "<Field name=\"UpdateDelay\" type=\"System.String\">soon</Field>" +
                "<Field name=\"NumMax\" type=\"System.Int32\">many</Field>" +
                "<Field name=\"SelectedFilter\" type=\"System.Int32\">4</Field>" +
                "</ObjectStore>");

            var settings = new Settings();
            Assert.False(LoadShowsBox(settings));
            Assert.Equal(1000, settings.UpdateDelay);
            Assert.Equal(3, settings.NumMax);
            Assert.Equal("rcu", settings.FileContains);
            Assert.Equal(4, settings.SelectedFilter);
        }
    }
}
