using UnityEngine;

namespace CI.QuickSave
{
	/// <summary>
	/// A set of global settings for the QuickSave library.
	/// </summary>
    public static class QuickSaveGlobalSettings
    {
		/// <summary>
		/// Gets and sets the storage location for the QuickSave library.
		/// </summary>
        public static string StorageLocation { get; set; } = Application.persistentDataPath;
    }
}
