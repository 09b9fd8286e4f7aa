using GameConverter.Windows;
using Xunit;

namespace GameConverter.Tests;

public class StandAloneGameConverterTests
{
    /// <summary>
    /// Movie and music files are included so that VerifyAdditionalFilesExist passes. Forward
    /// slashes still combine into valid paths on Windows.
    /// </summary>
    private static readonly string[] GameFiles =
    {
        "ff7_en.exe", "data/battle/battle.lgp", "data/battle/magic.lgp", "data/field/char.lgp", "data/field/flevel.lgp",
        "data/menu/menu_us.lgp", "data/wm/world_us.lgp", "data/sound/audio.dat", "data/sound/audio.fmt",
        "data/movies/opening.avi", "data/movies/ending.avi", "data/music_ogg/bat.ogg", "data/music_ogg/boss.ogg"
    };

    private static string MakeSteamFolder()
    {
        string steamPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (string file in GameFiles)
        {
            string path = Path.Combine(steamPath, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            // Each file holds its own relative path as content, so a copied file can be matched to
            // its source.
            File.WriteAllText(path, file);
        }
        return steamPath;
    }

    [Fact]
    public void ConvertsSteamInstallToStandAlone()
    {
        string steamPath = MakeSteamFolder();
        string installPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(installPath);
        // A file from an earlier converter run, which should end up in the backup folder.
        File.WriteAllText(Path.Combine(installPath, "ff7_opengl.fgd"), "old");
        var converter = new StandAloneGameConverter(steamPath);

        Assert.False(converter.IsGamePirated());
        Assert.True(converter.VerifyFullInstallation());
        Assert.True(converter.VerifyAdditionalFilesExist());
        converter.CopyGame(installPath);
        converter.InstallPath = installPath;
        converter.CreateMissingDirectories();
        string moviesPath = Path.Combine(installPath, "data", "movies");
        converter.CopyMovieFilesToFolder(moviesPath);
        Assert.True(converter.AllMovieFilesExist(moviesPath));
        // The music folder exists after CreateMissingDirectories but is still empty, so the check
        // fails until the copy runs.
        Assert.False(converter.AllMusicFilesExist());
        converter.CopyMusicFiles();
        Assert.True(converter.AllMusicFilesExist());
        string backupDir = Path.Combine(installPath, converter.BackupFolderName, "1");
        converter.CheckAndCopyOldGameConverterFiles(backupDir);

        Assert.Equal("data/field/flevel.lgp", File.ReadAllText(Path.Combine(installPath, "data", "field", "flevel.lgp")));
        Assert.Equal(2, Directory.GetFiles(moviesPath).Length);
        Assert.Equal(2, Directory.GetFiles(Path.Combine(installPath, "music", "vgmstream")).Length);
        // CopyGame skips music_ogg. The music goes only to music/vgmstream.
        Assert.False(Directory.Exists(Path.Combine(installPath, "data", "music_ogg")));
        Assert.True(Directory.Exists(Path.Combine(installPath, "save")));
        Assert.Equal("old", File.ReadAllText(Path.Combine(backupDir, "ff7_opengl.fgd")));
    }

    [Fact]
    public void RefusesPiratedIncompleteOrMusicLessInstalls()
    {
        string steamPath = MakeSteamFolder();
        var converter = new StandAloneGameConverter(steamPath);

        // Order matters: each step breaks one more check while the earlier files stay in place.
        // Only the file's existence is checked, so empty content is enough.
        File.WriteAllText(Path.Combine(steamPath, "steam_emu.ini"), "");
        Assert.True(converter.IsGamePirated());
        File.Delete(Path.Combine(steamPath, "data", "wm", "world_us.lgp"));
        Assert.False(converter.VerifyFullInstallation());
        // Both ogg files must go. The check only fails once the music folder has no files left.
        File.Delete(Path.Combine(steamPath, "data", "music_ogg", "bat.ogg"));
        File.Delete(Path.Combine(steamPath, "data", "music_ogg", "boss.ogg"));
        Assert.False(converter.VerifyAdditionalFilesExist());
    }
}
