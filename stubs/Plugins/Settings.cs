// Stand-in for the settings plugin (not served here): values kept as key=value lines in a file in
// the user's local application data folder, read and written on every call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only bool and int values can be read and written here. The plugin's ISettings also covers
    /// other value types, takes an optional file name, and has Remove, Clear and Contains.
    /// </summary>
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);

        int GetValueOrDefault(string key, int defaultValue);

        bool AddOrUpdateValue(string key, bool value);

        bool AddOrUpdateValue(string key, int value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    public class FileSettings : ISettings
    {
        private readonly object fileLock = new object();

        private static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "NextTube", "settings.txt");

        public bool GetValueOrDefault(string key, bool defaultValue)
        {
            return Load().TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            return Load().TryGetValue(key, out var value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public bool AddOrUpdateValue(string key, bool value)
        {
            return Store(key, value.ToString());
        }

        public bool AddOrUpdateValue(string key, int value)
        {
            return Store(key, value.ToString(CultureInfo.InvariantCulture));
        }

        private Dictionary<string, string> Load()
        {
            lock (fileLock)
            {
                var path = FilePath;
                return File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
        }

        private bool Store(string key, string value)
        {
            lock (fileLock)
            {
                var values = Load();
                values[key] = value;
                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, values.Select(p => $"{p.Key}={p.Value}"));
                return true;
            }
        }
    }
}
