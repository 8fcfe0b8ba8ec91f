/*
 * Lets a user pick a map folder and one of its difficulties, then writes a copy of that difficulty
 * with its timings divided by a chosen rate, plus a tempo-changed audio file. On load, the Songs
 * folder is found through the registry and its subfolders fill the map list. The search box
 * refilters that list, and choosing a map reads each .osu file into the difficulty list. Convert
 * finds the matching .osu file and rewrites its audio name, timing points, hit objects and version
 * line. It saves the result beside the original, then runs two external executables in turn on the
 * audio. The location fields carry folder paths between these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Diagnostics;

namespace RateChanger
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// True when the current culture writes decimals with a comma; convert_Click then swaps '.'
        /// and ',' when parsing the map's point-decimal numbers.
        /// </summary>
        bool EU = false;
        /// <summary>
        /// Songs folder path, set in Form1_Load and reused by the search filter and both map
        /// handlers.
        /// </summary>
        string location = "";
        /// <summary>
        /// Folder of the selected map, set on map selection and again in convert_Click, then used
        /// to build the audio paths for the external tools.
        /// </summary>
        string location2 = "";
        public Form1()
        {
            InitializeComponent();
            CultureInfo _current = CultureInfo.CurrentCulture;
            // Decided once at startup; it selects which of the two parsing blocks convert_Click
            // runs.
            EU = _current.NumberFormat.NumberDecimalSeparator == ",";
            // Shows the culture's English name in a message box before the form is displayed.
            MessageBox.Show(_current.EnglishName);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Every subkey of the uninstall key is checked, and a later match overwrites an
            // earlier one; DisplayIcon of the match supplies the path that is trimmed below.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall"))
            {
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        if (Convert.ToString(subKey.GetValue("DisplayName")) == "osu!")
                            location = subKey.GetValue("DisplayIcon").ToString();
                    }
                }
            }
            // Drops the last nine characters of the icon path and appends the Songs folder. Every
            // subfolder of that directory becomes one map entry, listed by folder name only.
            location = location.Remove(location.Length - 9) + Path.DirectorySeparatorChar + "Songs";
            foreach(string files in Directory.GetDirectories(location))
                list.Items.Add(files.Substring(files.LastIndexOf(Path.DirectorySeparatorChar) + 1));
        }

        private void convert_Click(object sender, EventArgs e)
        {
            string file = "";
            // Nothing to convert until a difficulty is picked.
            if (difficulty.SelectedIndex < 0)
                return;
            // Rebuilt from the current list text rather than relying on the value
            // list_SelectedIndexChanged left.
            location2 = location + Path.DirectorySeparatorChar + list.Text;
            string[] files2 = Directory.GetFiles(location2);
            foreach (string files in files2)
            {
                if (files.Contains(".osu"))
                {
                    // Takes the part of the path from its first '(' and accepts it if it contains
                    // the difficulty name (the entry text before " (creator)", with slashes and
                    // backslashes removed) or starts with the entry's first four characters. The
                    // last matching file in GetFiles order wins.
                    if(files.Substring(files.IndexOf('(')).Contains(difficulty.Text.Substring(0, difficulty.Text.IndexOf('(')-1).Replace("//","").Replace("\\", "").Replace("/", "")) || files.Substring(files.IndexOf('(')).StartsWith(difficulty.Text.Substring(0,4)))
                    {
                        file = files;
                    }

                }

            }
            // With no matching file, nothing is written and neither tool runs.
            if (file == "")
                return;
            string mp = "";
            // T and D mark that the loop is inside the timing-point or hit-object section; A makes
            // only the first AudioFilename line be rewritten.
            bool T = false;
            bool D = false;
            bool A = false;
            List<string> lines = new List<string>(File.ReadAllLines(file));
            // lines2 is the same list object as lines, not a copy, so rewritten lines go into the
            // list being scanned.
            List<string> lines2 = lines;
            if (EU)
            {
                // The rate text has its points turned into commas so it parses in the comma
                // culture.
                double val = Convert.ToDouble(rate_t.Text.Replace('.', ','));
                // Stops one short of the end because each step reads or rewrites the following
                // line.
                for (int i = 0; i < lines.Count - 1; i++)
                {
                    if (lines[i].Contains("AudioFilename:") && !A)
                    {
                        A = true;
                        // Skips the 15 characters of "AudioFilename: " to keep the audio file
                        // name, which the external tools use later.
                        mp = lines[i].Substring(15);
                        string v = rate_t.Value.ToString();
                        // If the value's text ends in '0', one zero is dropped, so a value printed
                        // "1.50" becomes "1.5".
                        if (rate_t.Value.ToString()[rate_t.Value.ToString().Length - 1] == '0')
                            v = rate_t.Value.ToString().Remove(rate_t.Value.ToString().Length - 1);
                        // Replaces the name's last four characters, e.g. "audio.mp3" at 1.5
                        // becomes "audio 1.5x.mp3", the same name the second tool writes.
                        lines2[i] = "AudioFilename: " + mp.Remove(mp.Length - 4) + " " + v.Replace(',','.') + "x.mp3";
                    }
                    // The header line starts the section; from there each step rewrites the next
                    // line until an empty one is reached, which resets T.
                    if ((lines[i] == "[TimingPoints]" || T) && lines[i + 1] != "")
                    {
                        T = true;
                        string readData = lines[i + 1];
                        string[] words = readData.Split(',');
                        // The offset is divided by the rate and written back with a point, e.g.
                        // 1000 at 1.5 gives 666.666…
                        words[0] = (Convert.ToDouble(words[0].Replace('.', ',')) / val).ToString().Replace(',', '.');
                        // Only a positive second field is divided, e.g. 300 becomes 200 at 1.5;
                        // zero or negative values are kept.
                        if (Convert.ToDouble(words[1].Replace('.', ',')) > 0)
                            words[1] = (Convert.ToDouble(words[1].Replace('.', ',')) / val).ToString().Replace(',', '.');
                        string help = "";
                        foreach (string hit in words)
                            help += hit + ",";
                        // Rejoins the fields with commas, dropping the trailing one.
                        help = help.Remove(help.Length - 1);
                        lines2[i + 1] = help;
                    }
                    else
                    {
                        T = false;
                    }
                    // D is never cleared, so every non-empty line after the header, up to the end,
                    // is treated as a hit object.
                    if ((lines[i] == "[HitObjects]" || D) && lines[i + 1] != "")
                    {
                        D = true;
                        string readData = lines[i + 1];
                        string[] words = readData.Split(',');
                        // The time field is divided and rounded by Convert.ToInt32, e.g. 1000 /
                        // 1.5 = 666.67 becomes 667.
                        words[2] = (Convert.ToInt32(Convert.ToInt32(words[2]) / val)).ToString();
                        // Only the first colon-separated part of field 5 is scaled, and only for a
                        // hold (type 128) or spinner (type 8), where it is the end time. Otherwise it
                        // holds a slider's curve or a note's samples. The parts are rejoined with ':'.
                        string[] slideroffset = words[5].Split(':');
                        // The type field is tested as bit flags, so type values that combine other
                        // bits still match.
                        if ((Convert.ToInt32(words[3]) & (128 | 8)) != 0)
                            slideroffset[0] = (Convert.ToInt32(Convert.ToInt32(slideroffset[0]) / val)).ToString();
                        string sliderwork = "";
                        foreach (string sliderhit in slideroffset)
                        {
                            sliderwork = sliderwork + sliderhit + ":";
                        }
                        sliderwork = sliderwork.Remove(sliderwork.Length - 1);
                        words[5] = sliderwork;
                        string help = "";
                        foreach (string hit in words)
                        {
                            help = help + hit + ",";
                        }
                        lines2[i + 1] = help.Remove(help.Length - 1);
                    }
                }
                // The control shows two decimal places, e.g. "1.50", which is trimmed to "1.5" for
                // the names.
                string rate = rate_t.Text;
                if (rate[rate.Length - 1] == '0')
                    rate = rate.Remove(rate.Length - 1);
                // Cuts the path at its last ']' and closes it again with the rate, e.g. "Map
                // [Hard].osu" becomes "Map [Hard 1.5x].osu"; the source file is not overwritten.
                file = file.Remove(file.LastIndexOf(']'));
                file += " " + rate.Replace(',', '.') + "x].osu";
                for (int i = 0; i < lines2.Count; i++)
                {
                    // The "Version:" line gets the same rate suffix, keeping the difficulty name in
                    // step with the new file name.
                    if (lines2[i].StartsWith("Version:"))
                        lines2[i] = lines2[i] + " " + rate.Replace(',', '.') + "x";
                }
                File.WriteAllLines(file, lines2);
            }
            else
            {
                // Parsed directly in the current culture, whose decimal separator is a point here.
                double val = Convert.ToDouble(rate_t.Text);
                // Mirrors the block above for a culture whose decimal separator is a point, so the
                // rate and the timing fields are parsed without the swap.
                for (int i = 0; i < lines.Count - 1; i++)
                {
                    if (lines[i].Contains("AudioFilename:") && !A)
                    {
                        A = true;
                        mp = lines[i].Substring(15);
                        string v = rate_t.Value.ToString();
                        if (rate_t.Value.ToString()[rate_t.Value.ToString().Length - 1] == '0')
                            v = rate_t.Value.ToString().Remove(rate_t.Value.ToString().Length - 1);
                        lines2[i] = "AudioFilename: " + mp.Remove(mp.Length - 4) + " " + v.Replace(',', '.') + "x.mp3";
                    }
                    if ((lines[i] == "[TimingPoints]" || T) && lines[i + 1] != "")
                    {
                        T = true;
                        string readData = lines[i + 1];
                        string[] words = readData.Split(',');
                        words[0] = (Convert.ToDouble(words[0]) / val).ToString().Replace(',', '.');
                        if (Convert.ToDouble(words[1]) > 0)
                            words[1] = (Convert.ToDouble(words[1]) / val).ToString().Replace(',', '.');
                        string help = "";
                        foreach (string hit in words)
                            help = help + hit + ",";
                        help = help.Remove(help.Length - 1);
                        lines2[i + 1] = help;
                    }
                    else
                    {
                        T = false;
                    }
                    if ((lines[i] == "[HitObjects]" || D) && lines[i + 1] != "")
                    {
                        D = true;
                        string readData = lines[i + 1];
                        string[] words = readData.Split(',');
                        words[2] = (Convert.ToInt32(Convert.ToInt32(words[2]) / val)).ToString();
                        string[] slideroffset = words[5].Split(':');
                        if ((Convert.ToInt32(words[3]) & (128 | 8)) != 0)
                            slideroffset[0] = (Convert.ToInt32(Convert.ToInt32(slideroffset[0]) / val)).ToString(); // Timeslide
                        string sliderwork = "";
                        foreach (string sliderhit in slideroffset)
                        {
                            sliderwork = sliderwork + sliderhit + ":";
                        }
                        sliderwork = sliderwork.Remove(sliderwork.Length - 1);
                        words[5] = sliderwork;
                        string help = "";
                        foreach (string hit in words)
                        {
                            help = help + hit + ",";
                        }
                        lines2[i + 1] = help.Remove(help.Length - 1);
                    }
                }
                string rate = rate_t.Text;
                if (rate[rate.Length - 1] == '0')
                    rate = rate.Remove(rate.Length - 1);
                file = file.Remove(file.LastIndexOf(']'));
                file += " " + rate.Replace(',', '.') + "x].osu";
                for (int i = 0; i < lines2.Count; i++)
                {
                    if (lines2[i].StartsWith("Version:"))
                        lines2[i] = lines2[i] + " " + rate.Replace(',', '.') +"x";
                }
                File.WriteAllLines(file, lines2);
            }
            // Uses the same trailing-zero trim so the audio output name equals the AudioFilename
            // written into the new map.
            string ratem = rate_t.Value.ToString();
            if (rate_t.Value.ToString()[rate_t.Value.ToString().Length - 1] == '0')
                ratem = rate_t.Value.ToString().Remove(rate_t.Value.ToString().Length - 1);
            // One Process object runs both tools in turn, with its StartInfo reassigned between
            // runs; each WaitForExit makes the decode finish before the tempo step reads temp.wav.
            Process process = new Process();
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.CreateNoWindow = false;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = "lame.exe";
            // The first tool decodes the map's audio into temp.wav inside the map folder.
            process.StartInfo.Arguments = string.Format("--decode \"{0}\" \"{1}\"", location2 + Path.DirectorySeparatorChar + mp, location2 + Path.DirectorySeparatorChar + "temp.wav");
            process.Start();
            process.WaitForExit();
            process.StartInfo.FileName = "soundstretch.exe";
            // The tempo is given as a percent change, e.g. 1.50 gives 150 - 100 = 50 and 0.75
            // gives -25; the output name matches the rewritten AudioFilename.
            process.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" -tempo={2}", location2 + Path.DirectorySeparatorChar + "temp.wav", location2 + Path.DirectorySeparatorChar + mp.Remove(mp.Length - 4) + " " + ratem.Replace(',', '.') + "x.mp3", (int)(rate_t.Value * 100) - 100);
            process.Start();
            process.WaitForExit();
            process.Dispose();
            // Removes the intermediate file after both tools have exited.
            File.Delete(location2 + Path.DirectorySeparatorChar + "temp.wav");
        }

        /// <summary>
        /// Rebuilds the map list from the Songs folder on each text change; an empty search matches
        /// every folder.
        /// </summary>
        private void search_TextChanged(object sender, EventArgs e)
        {
            list.Items.Clear();
            foreach (string files in Directory.GetDirectories(location))
            {
                // The match is case-insensitive and runs against the folder name, the same text
                // that is listed.
                if (files.Substring(files.LastIndexOf(Path.DirectorySeparatorChar) + 1).ToLower().Contains(search.Text.ToLower()))
                {
                    list.Items.Add(files.Substring(files.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                }
            }
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so entries from a previously chosen map do not remain.
            difficulty.Items.Clear();
            location2 = location + Path.DirectorySeparatorChar + list.Text;
            string[] files = Directory.GetFiles(location2);
            foreach (string temp in files)
            {
                if (temp.Contains(".osu"))
                {
                    string[] alllines = File.ReadAllLines(temp);
                    for (int i = 0; i < alllines.Length; i++)
                    {
                        // Each line containing "Creator" yields one entry: the text after its
                        // first ':' is the creator, and the text after ':' on the following line
                        // is the name. The entry is shown as "name (creator)", which convert_Click
                        // later splits at '('.
                        if (alllines[i].Contains("Creator"))
                        {
                            string creator = alllines[i].Substring(alllines[i].IndexOf(':') + 1);
                            string name = alllines[i + 1].Substring(alllines[i + 1].IndexOf(':') + 1);
                            difficulty.Items.Add(name + " (" + creator + ")");
                        }
                    }
                }
            }
        }
    }
}
