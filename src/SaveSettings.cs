/*
 * Builds the settings that UnitsUpgrade passes to each QuickSave reader and writer: AES encryption
 * with a password and Gzip compression.
 */
using CI.QuickSave;

public class SaveSettings
{
     public static QuickSaveSettings GetSaveSettings()
     {
            return new QuickSaveSettings
            {
                SecurityMode = SecurityMode.Aes,
                Password = "SAVE_PASSWORD_PLACEHOLDER",
                CompressionMode = CompressionMode.Gzip
            };
     }
}
