// Stand-in for the Unity engine's PlayerPrefs: integers kept in a file, so that they last between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The player's own file; a test points this at a file of its own.</summary>
        public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp", "playerprefs.txt");

        static string readFile;
        static Dictionary<string, int> values;

        /// <summary>The values of the file, read once a file.</summary>
        static Dictionary<string, int> Read()
        {
            if (readFile != file)
            {
                readFile = file;
                values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        /// <summary>0 for a missing key.</summary>
        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Read()[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
