using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Dravevia
{
    /// <summary>
    /// A defensive wrapper for handling configuration server values and defaults.
    /// </summary>
    public static class ConfigHandler
    {
        // The source file, formatted as TAB delimited <columns> with the first column as key
        // We need to case-insensitive compare on the key so we'll lower-case it on getting and setting
        static Dictionary<string, string[]> m_Dictionary = null;

        /// <summary>
        /// True once either Init has run, even if the file had no usable rows.
        /// </summary>
        public static bool isReady
        {
            get
            {
                return (m_Dictionary != null);
            }
        }

        /// <summary>
        /// A null file falls back to Resources "config". If that is also missing, file.text throws.
        /// Each call replaces all previous values.
        /// </summary>
        public static void Init(TextAsset file)
        {
            m_Dictionary = new Dictionary<string, string[]>();
            // if a lack of file is an error, this code is 'wrong' here
            if (file == null)
            {
                file = (TextAsset)Resources.Load("config", typeof(TextAsset));
            }

            string[] lines = Dravevia.TextUtils.Lines(file.text);

            foreach (string line in lines)
            {
                // Lines starting with "//" are comments. One-column lines are headings and are
                // skipped.
                if (line.StartsWith("//"))
                    continue;
                // Sploit the lines based on tabs
                string[] split = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

                int entries = split.Length;

                if (entries > 1)
                {
                    // Keys are lower-cased here and on lookup, so lookups ignore case.
                    string key = split[0].ToLower();

                    string[] values = new string[entries - 1];

                    for (int i = 1; i < entries; i++)
                    {
                        values[(i - 1)] = split[i];
                    }

                    // A key repeated in the file makes Add throw, ending the load partway.
                    m_Dictionary.Add(key, values);
                }
                else if (entries == 1)
                {

                    // A single column line is usually a headline / section so skip for now
                }
            }
        }

        /// <summary>
        /// Same parsing as the TextAsset overload, but the text comes from a string.
        /// </summary>
        public static void Init(string filetext)
        {
            m_Dictionary = new Dictionary<string, string[]>();

            string[] lines = Dravevia.TextUtils.Lines(filetext);

            foreach (string line in lines)
            {
                if (line.StartsWith("//"))
                    continue;
                // Sploit the lines based on tabs
                string[] split = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

                int entries = split.Length;

                if (entries > 1)
                {
                    string key = split[0].ToLower();

                    string[] values = new string[entries - 1];

                    for (int i = 1; i < entries; i++)
                    {
                        values[(i - 1)] = split[i];
                    }

                    m_Dictionary.Add(key, values);
                }
                else if (entries == 1)
                {

                    // A single column line is usually a headline / section so skip for now
                }
            }
        }

        public static bool KeyExists(string key)
        {
            // Throws if called before Init, because the dictionary is still null.
            key = key.ToLower();
            return m_Dictionary.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return GetString(key, 0);
        }

        public static string GetString(string key, int index)
        {
            if (KeyExists(key))
            {
                key = key.ToLower();
                string[] result = m_Dictionary[key];
                // An index past the row's value count throws.
                return result[index];
            }
            // A missing key gives an empty string, which GetInt and GetFloat turn into 0.
            return string.Empty;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int index)
        {
            string val = GetString(key, index);
            int ret = 0;
            // Unparsable or missing values give 0, so a missing "...On" flag reads as off.
            int.TryParse(val, out ret);
            return ret;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0);
        }

        public static float GetFloat(string key, int index)
        {
            string val = GetString(key, index);
            float ret = 0;
            float.TryParse(val, out ret);
            return ret;
        }

        /// <summary>
        /// Waits one frame at a time until Init has run. It never times out.
        /// </summary>
        public static IEnumerator WaitUntilReady()
        {
            while (!isReady)
            {
                yield return null;
            }

            yield break;
        }
    }
}
