// Replaces the QuickSave library, which is not available here.
using Newtonsoft.Json.Linq;

namespace CI.QuickSave
{
    // Reads keys from a root's saved file.
    public class QuickSaveReader
    {
        private readonly string _root;
        private readonly JObject _data;

        private QuickSaveReader(string root, QuickSaveSettings settings)
        {
            _root = root;
            _data = QuickSaveStore.Load(QuickSaveStore.GetPath(root), settings);
        }

        public static QuickSaveReader Create(string root, QuickSaveSettings settings) => new QuickSaveReader(root, settings);

        public bool Exists(string key) => _data.ContainsKey(key);

        public T Read<T>(string key)
        {
            if (!_data.TryGetValue(key, out JToken token))
            {
                throw new QuickSaveException($"Key '{key}' does not exist in root '{_root}'");
            }
            return token.ToObject<T>();
        }
    }
}
