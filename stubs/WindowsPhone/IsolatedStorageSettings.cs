// Stand-in for the phone's IsolatedStorageSettings: kept in the application's isolated store and
// written on every change, so the agent and the next start see what the app saved.
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                    return;
                using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                {
                    foreach (var line in reader.ReadToEnd().Split('\n'))
                    {
                        if (line.Length > 0)
                            values[line.Split('\t')[0]] = line.Split('\t')[1];
                    }
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = new IsolatedStorageSettings()); }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set
            {
                values[key] = value;
                Save();
            }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
            Save();
        }

        private void Save()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writer = new StreamWriter(store.CreateFile(FileName)))
            {
                foreach (var pair in values)
                    writer.Write(pair.Key + "\t" + pair.Value + "\n");
            }
        }
    }
}
