using System.IO;

namespace GameConverter.Windows;

/// <summary>
/// Turns a Steam install of the game into a stand-alone install.
/// </summary>
public class StandAloneGameConverter
{
    /// <summary>
    /// Only existence is checked. Any one of these in the Steam folder counts as pirated.
    /// </summary>
    private static readonly string[] EmulatorFiles = { "steam_emu.ini", "SmartSteamEmu.ini", "ALI213.ini" };

    /// <summary>
    /// Movies and music are not listed here. VerifyAdditionalFilesExist checks them as folders.
    /// </summary>
    private static readonly string[] GameFiles =
    {
        "ff7_en.exe",
        Path.Combine("data", "battle", "battle.lgp"),
        Path.Combine("data", "battle", "magic.lgp"),
        Path.Combine("data", "field", "char.lgp"),
        Path.Combine("data", "field", "flevel.lgp"),
        Path.Combine("data", "menu", "menu_us.lgp"),
        Path.Combine("data", "wm", "world_us.lgp"),
        Path.Combine("data", "sound", "audio.dat"),
        Path.Combine("data", "sound", "audio.fmt")
    };

    private static readonly string[] OldConverterFiles = { "ff7_opengl.fgd", "ff7_opengl.cfg" };

    private readonly string SteamPath;

    public StandAloneGameConverter(string steamPath)
    {
        SteamPath = steamPath;
    }

    /// <summary>
    /// Must be set before CreateMissingDirectories, the music methods and
    /// CheckAndCopyOldGameConverterFiles. When null, Path.Combine throws ArgumentNullException.
    /// </summary>
    public string InstallPath { get; set; }

    public string BackupFolderName => "GameConverterBackup";

    private string SteamMoviesPath => Path.Combine(SteamPath, "data", "movies");

    private string SteamMusicPath => Path.Combine(SteamPath, "data", "music_ogg");

    private string MusicPath => Path.Combine(InstallPath, "music", "vgmstream");

    public bool IsGamePirated()
    {
        return EmulatorFiles.Any(file => File.Exists(Path.Combine(SteamPath, file)));
    }

    public bool VerifyFullInstallation()
    {
        return GameFiles.All(file => File.Exists(Path.Combine(SteamPath, file)));
    }

    public bool VerifyAdditionalFilesExist()
    {
        // Exists comes first because EnumerateFiles throws on a missing folder. Each folder needs
        // at least one file.
        return Directory.Exists(SteamMoviesPath) && Directory.EnumerateFiles(SteamMoviesPath).Any()
            && Directory.Exists(SteamMusicPath) && Directory.EnumerateFiles(SteamMusicPath).Any();
    }

    public void CopyGame(string targetDir)
    {
        foreach (string file in Directory.EnumerateFiles(SteamPath, "*", SearchOption.AllDirectories))
        {
            // The separator is appended so a sibling such as "movies2" is not skipped as well.
            // Movies and music are copied separately, to other destinations.
            if (file.StartsWith(SteamMoviesPath + Path.DirectorySeparatorChar) || file.StartsWith(SteamMusicPath + Path.DirectorySeparatorChar))
            {
                continue;
            }

            string target = Path.Combine(targetDir, Path.GetRelativePath(SteamPath, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    public void CreateMissingDirectories()
    {
        Directory.CreateDirectory(Path.Combine(InstallPath, "data", "movies"));
        Directory.CreateDirectory(MusicPath);
        Directory.CreateDirectory(Path.Combine(InstallPath, "save"));
    }

    public void CopyMovieFilesToFolder(string moviesPath)
    {
        CopyFiles(SteamMoviesPath, moviesPath);
    }

    public bool AllMovieFilesExist(string moviesPath)
    {
        return AllFilesExist(SteamMoviesPath, moviesPath);
    }

    public void CopyMusicFiles()
    {
        CopyFiles(SteamMusicPath, MusicPath);
    }

    public bool AllMusicFilesExist()
    {
        return AllFilesExist(SteamMusicPath, MusicPath);
    }

    public void CheckAndCopyOldGameConverterFiles(string backupDir)
    {
        // The backup folder is created only when an old file exists. Files are copied, so the
        // originals remain.
        foreach (string file in OldConverterFiles.Select(name => Path.Combine(InstallPath, name)).Where(File.Exists))
        {
            Directory.CreateDirectory(backupDir);
            File.Copy(file, Path.Combine(backupDir, Path.GetFileName(file)), true);
        }
    }

    private static void CopyFiles(string sourceDir, string targetDir)
    {
        // Only top-level files are copied, and targetDir must already exist.
        foreach (string file in Directory.EnumerateFiles(sourceDir))
        {
            File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)), true);
        }
    }

    private static bool AllFilesExist(string sourceDir, string targetDir)
    {
        // Matches by file name only, not content. An empty source folder yields true.
        return Directory.EnumerateFiles(sourceDir).All(file => File.Exists(Path.Combine(targetDir, Path.GetFileName(file))));
    }
}
