/*
 * These tests drive the rate-changing form end to end against a temporary osu! install. The static
 * constructor runs once, before the first test, and writes a file-based registry entry under a
 * unique temp root. It then points MONO_REGISTRY_PATH and PATH at that root and at the stubs
 * folder. Each test calls Open, which rebuilds the Songs folder from stubs and creates a fresh
 * form. Helpers then click the form's controls as a user would and check the written .osu file,
 * parsing its numbers in the invariant culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RateChanger.Tests
{
    // Drives a real Form1 through its controls, on a copy of the stand-in map in stubs/, found
    // through a temporary registry entry as the program finds osu!.
    public class Form1Tests
    {
        const string Map = "1 Sample Artist - Sample Song (TV Version)";
        /// <summary>
        /// Stubs climbs four directories above the test binary, so it depends on the build output
        /// layout.
        /// </summary>
        static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
        /// <summary>
        /// A GUID suffix keeps parallel or repeated runs from sharing temp files.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "ratechanger-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string Folder = Path.Combine(Root, "osu", "Songs", Map);

        static Form1Tests()
        {
            // Each folder level mirrors one registry key, and values.xml holds that key's values.
            // DisplayIcon names osu!.exe in the same osu folder that holds Songs.
            string key = Path.Combine(Root, "registry", "LocalMachine", "software", "wow6432node", "microsoft", "windows", "currentversion", "uninstall", "osu");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"DisplayName\" type=\"string\">osu!</value>"
                + "<value name=\"DisplayIcon\" type=\"string\">" + Path.Combine(Root, "osu", "osu!.exe") + "</value></values>");
            // Both variables must be set before any Form1 is built, which the static constructor
            // guarantees.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            // Stubs goes first on PATH, so a program started by name is looked up there before the
            // system directories.
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        // A fresh Songs folder (the map and one other), then the form shown past its culture message box.
        static Form1 Open(string culture = "en-US")
        {
            // The form is built on this thread, so it formats numbers in this culture. pl-PL uses
            // a decimal comma.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            string songs = Path.GetDirectoryName(Folder);
            // Deleting Songs wholesale drops files that an earlier test's conversion wrote.
            if (Directory.Exists(songs))
                Directory.Delete(songs, true);
            Directory.CreateDirectory(Path.Combine(songs, "2 Other Artist - Other Song"));
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Stubs, "osu", "Songs", Map)))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            // A WinForms Timer ticks only while messages are pumped, as they are while the
            // constructor's modal message box is up. Each tick closes every open form except
            // Form1. The timer is stopped afterwards so it cannot close later dialogs.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToList())
                    open.Close();
            };
            timer.Start();
            var form = new Form1();
            timer.Stop();
            form.Show();
            return form;
        }

        static string[] Items(Form1 form, string name)
        {
            // Sorting makes the comparison ignore the order in which the form added items.
            return ((ComboBox)form.Controls[name]).Items.Cast<string>().OrderBy(x => x).ToArray();
        }

        static string[] Convert(Form1 form, decimal rate, string name)
        {
            var list = (ComboBox)form.Controls["list"];
            var convert = (Button)form.Controls["convert"];
            // This click happens before a map is picked, and the next one before a difficulty is
            // picked. The Assert checks that neither click wrote a file beyond the two copied
            // ones.
            convert.PerformClick();
            list.SelectedIndex = list.Items.IndexOf(Map);
            convert.PerformClick();
            Assert.Equal(2, Directory.GetFiles(Folder).Length);
            // A slider, as an osu! standard map holds: its field 5 is a curve.
            File.AppendAllText(Path.Combine(Folder, "Sample Artist - Sample Song (TV Version) (Mapper) [Normal].osu"), "256,192,2000,2,0,B|300:100|350:150,1,140\n");
            ((ComboBox)form.Controls["difficulty"]).SelectedIndex = 0;
            ((NumericUpDown)form.Controls["rate_t"]).Value = rate;
            convert.PerformClick();
            // The output name puts the rate and an x inside the version brackets, e.g. [Normal
            // 1.5x].
            return File.ReadAllLines(Path.Combine(Folder, "Sample Artist - Sample Song (TV Version) (Mapper) [Normal " + name + "x].osu"));
        }

        static string[] Section(string[] lines, string header)
        {
            // Section returns the lines after the header up to the first blank line. It returns
            // nothing if the header is absent.
            return lines.SkipWhile(l => l != header).Skip(1).TakeWhile(l => l != "").ToArray();
        }

        static double Number(string text)
        {
            // Parsing with the invariant culture fails on a comma decimal, so the file's numbers
            // must use dots in every culture.
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        // The timing points and hit objects of the stand-in map, rescaled by the rate.
        static void AssertRescaled(string[] lines, double rate, string name)
        {
            Assert.Contains("AudioFilename: audio " + name + "x.mp3", lines);
            Assert.Contains("Title:Sample Song (TV Version)", lines);
            Assert.Contains("Version:Normal " + name + "x", lines);
            string[][] timing = Section(lines, "[TimingPoints]").Select(l => l.Split(',')).ToArray();
            // Times and beat lengths are divided by the rate and compared to six places, e.g. 1000
            // / 1.5 = 666.666667. The -50 value stays as written.
            Assert.Equal(1000 / rate, Number(timing[0][0]), 6);
            Assert.Equal(461.538461538462 / rate, Number(timing[0][1]), 6);
            Assert.Equal(2500.5 / rate, Number(timing[1][0]), 6);
            Assert.Equal("-50", timing[1][1]);
            Assert.All(timing, t => Assert.Equal(8, t.Length));
            // Object times are whole numbers, e.g. 1500 / 1.5 = 1000, and the second object's end
            // time is rescaled too. The slider's curve fields come through unchanged.
            Assert.Equal(new[] { "64,192," + Math.Round(1000 / rate) + ",1,0,2:0:0:0:", "192,192," + Math.Round(1500 / rate) + ",128,0," + Math.Round(2000 / rate) + ":0:0:0:0:",
                "256,192," + Math.Round(2000 / rate) + ",2,0,B|300:100|350:150,1,140" },
                Section(lines, "[HitObjects]"));
        }

        [Fact]
        public void LoadListsTheFoldersOfSongs()
        {
            using (Form1 form = Open())
                Assert.Equal(new[] { Map, "2 Other Artist - Other Song" }.OrderBy(x => x), Items(form, "list"));
        }

        [Fact]
        public void SearchMatchesFolderNamesOnly()
        {
            using (Form1 form = Open())
            {
                // Matching ignores case. The word osu appears in the path but in no folder name,
                // so that search must list nothing.
                form.Controls["search"].Text = "tv version";
                Assert.Equal(new[] { Map }, Items(form, "list"));
                form.Controls["search"].Text = "nothing like it";
                Assert.Empty(Items(form, "list"));
                form.Controls["search"].Text = "osu";
                Assert.Empty(Items(form, "list"));
            }
        }

        [Fact]
        public void PickingAMapListsItsDifficulties()
        {
            using (Form1 form = Open())
            {
                // The copy has identical contents, so two equal entries show that labels come from
                // each file's contents rather than its name.
                File.Copy(Path.Combine(Folder, "Sample Artist - Sample Song (TV Version) (Mapper) [Normal].osu"), Path.Combine(Folder, "copy.osu"));
                var list = (ComboBox)form.Controls["list"];
                list.SelectedIndex = list.Items.IndexOf(Map);
                Assert.Equal(new[] { "Normal (Mapper)", "Normal (Mapper)" }, Items(form, "difficulty"));
            }
        }

        [Fact]
        public void ConvertRescalesTheChartAndTheAudio()
        {
            using (Form1 form = Open())
            {
                AssertRescaled(Convert(form, 1.5m, "1.5"), 1.5, "1.5");
                Assert.True(File.Exists(Path.Combine(Folder, "audio 1.5x.mp3")));
                // This checks that no intermediate temp.wav is left in the map folder.
                Assert.False(File.Exists(Path.Combine(Folder, "temp.wav")));
            }
        }

        [Fact]
        public void ConvertInADecimalCommaCulture()
        {
            // Under pl-PL the file name must still read 1.25, not 1,25.
            using (Form1 form = Open("pl-PL"))
                AssertRescaled(Convert(form, 1.25m, "1.25"), 1.25, "1.25");
        }
    }
}
