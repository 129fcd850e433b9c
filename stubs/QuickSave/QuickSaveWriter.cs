// Replaces the QuickSave library, which is not available here.
using Newtonsoft.Json.Linq;

namespace CI.QuickSave
{
    // Edits a root's saved keys; Commit writes the whole object back.
    public class QuickSaveWriter
    {
        private readonly string _path;
        private readonly QuickSaveSettings _settings;
        private readonly JObject _data;

        private QuickSaveWriter(string root, QuickSaveSettings settings)
        {
            _path = QuickSaveStore.GetPath(root);
            _settings = settings;
            _data = QuickSaveStore.Load(_path, settings);
        }

        public static QuickSaveWriter Create(string root, QuickSaveSettings settings) => new QuickSaveWriter(root, settings);

        public QuickSaveWriter Write<T>(string key, T value)
        {
            _data[key] = JToken.FromObject(value);
            return this;
        }

        public void Delete(string key) => _data.Remove(key);

        public void Commit() => QuickSaveStore.Save(_path, _settings, _data);
    }
}
