// Replaces the QuickSave library, which is not available here.
namespace CI.QuickSave
{
    public enum SecurityMode { None, Aes }

    public enum CompressionMode { None, Gzip }

    // How a root's file is encoded.
    public class QuickSaveSettings
    {
        public SecurityMode SecurityMode { get; set; }
        public string Password { get; set; }
        public CompressionMode CompressionMode { get; set; }
    }
}
