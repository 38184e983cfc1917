// Stands in for SmartLocalization's LanguageManager: texts from the key=value file Resources/strings.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager instance;
        public static LanguageManager Instance => instance ??= new LanguageManager();

        private readonly Dictionary<string, string> texts = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Resources", "strings.txt"))
            .Where(l => l.Contains('=') && !l.StartsWith("#"))
            .Select(l => l.Split('=', 2))
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim());

        // An unknown key comes back as itself, so a missing text shows up plainly.
        public string GetTextValue(string key)
        {
            return texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
