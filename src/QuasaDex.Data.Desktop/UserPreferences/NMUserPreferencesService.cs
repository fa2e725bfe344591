/*
 * Holds every preference in memory as a map from key to JsonElement and rewrites the whole file
 * after each put or remove. The typed getters and setters all go through the generic Put and Get.
 * The stored JSON therefore carries no type tag, and a read converts whatever element is stored to
 * the requested type.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using MvvmCross.Plugins.File;
using QuasaDex.Data.Core.UserPreferences;

namespace QuasaDex.Data.Desktop.UserPreferences
{
    // Keeps the preferences as JSON in one file of the app's folder.
    public class NMUserPreferencesService : INMUserPreferencesService
    {
        private const string PreferencesFile = "preferences.json";

        private readonly string _filePath;
        private readonly Dictionary<string, JsonElement> _values;

        public NMUserPreferencesService(IMvxFileStore fileStore)
        {
            // The file lives under the file store's path, for example <store
            // folder>/preferences.json.
            _filePath = fileStore.NativePath(PreferencesFile);
            // A missing file starts an empty map. An existing file is read only here, so changes
            // made to it while this service lives are not seen.
            _values = File.Exists(_filePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_filePath))
                : new Dictionary<string, JsonElement>();
        }

        public void PutString(string key, string value)
        {
            Put(key, value);
        }

        public string GetString(string key)
        {
            return Get<string>(key, null);
        }

        public void PutBool(string key, bool value)
        {
            Put(key, value);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            return Get(key, defaultValue);
        }

        public void PutInt(string key, int value)
        {
            Put(key, value);
        }

        public int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public void PutList(string key, IList<string> value)
        {
            Put(key, value);
        }

        public IList<string> GetList(string key, IList<string> defaultValue)
        {
            return Get(key, defaultValue);
        }

        public void Remove(string key)
        {
            _values.Remove(key);
            Save();
        }

        private void Put<TValue>(string key, TValue value)
        {
            _values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        private TValue Get<TValue>(string key, TValue defaultValue)
        {
            JsonElement value;
            // A key stored under another type makes Deserialize throw instead of returning the
            // default. For example, GetInt on a key put with PutString("x") throws a
            // JsonException.
            return _values.TryGetValue(key, out value) ? value.Deserialize<TValue>() : defaultValue;
        }

        private void Save()
        {
            // The whole map is serialized on every call, overwriting the previous file.
            File.WriteAllText(_filePath, JsonSerializer.Serialize(_values));
        }
    }
}
