/*
 * Loads and saves the chosen display id as JSON in a settings file under the application-data
 * folder, which on Linux follows XDG_CONFIG_HOME.
 */
using System.Text.Json;

namespace Core.Settings;

/* User settings, kept as JSON in the user's config folder. */
public class AppSettings
{
    private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Companion", "settings.json");

    public int? SelectedDisplayId { get; set; }

    /// <summary>
    /// Without a saved file, defaults come back, so SelectedDisplayId is null.
    /// </summary>
    public static AppSettings Load() =>
        File.Exists(FilePath) ? JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(FilePath))! : new();

    public void Save()
    {
        // The Companion folder is created first because WriteAllText fails when the folder is
        // missing.
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
    }
}
