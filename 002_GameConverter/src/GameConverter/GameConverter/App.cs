/*
 * Runs the app as a command-line converter: with exactly three arguments whose first is "run", it
 * passes a source path and a target install directory to RunConvert, and otherwise exits with code
 * 1. RunConvert builds one converter from the source path and exits with code 1 at the first
 * failed check. It then copies the game and points the converter's InstallPath at the target, so
 * every later step works on the copy.
 */
using GameConverter.Windows;
using StartupEventArgs = System.Windows.StartupEventArgs;

namespace GameConverter;
public partial class App
{
    private void Application_Startup(object sender, StartupEventArgs e)
    {
        if (e.Args.Length == 3)
        {
            Console.WriteLine(e.Args[0]);
            Console.WriteLine(e.Args[1]);
            Console.WriteLine(e.Args[2]);

            if (e.Args[0] == "run")
            {
                string steamPath = e.Args[1];
                string ff7orPath = e.Args[2];
                RunConvert(steamPath, ff7orPath);
                Console.WriteLine("Game converted");
                System.Environment.Exit(0);
            }
            else
            {
                Console.WriteLine("Game not converted");
                System.Environment.Exit(1);
            }
        }
        else
        {
            Console.WriteLine("Game not converted");
            System.Environment.Exit(1);
        }
    }
    private void RunConvert(string steamPath, string ff7orInstallDir)
    {
        StandAloneGameConverter converter = new StandAloneGameConverter(steamPath);
        if (converter.IsGamePirated())
        {
            System.Environment.Exit(1);
        }

        if (!converter.VerifyFullInstallation())
        {
            System.Environment.Exit(1);
        }

        if (!converter.VerifyAdditionalFilesExist())
        {
            System.Environment.Exit(1);
        }

        converter.CopyGame(ff7orInstallDir);

        // This must come after CopyGame, because directory creation, music copying and the backup
        // path all read InstallPath.
        converter.InstallPath = ff7orInstallDir;

        converter.CreateMissingDirectories();
        string moviesPath = ff7orInstallDir + "\\data\\movies";
        converter.CopyMovieFilesToFolder(moviesPath);
        // One retry is made if the first copy left files missing, and the result is not checked
        // again.
        if (!converter.AllMovieFilesExist(moviesPath))
        {
            converter.CopyMovieFilesToFolder(moviesPath);
        }

        if (!converter.AllMusicFilesExist())
        {
            converter.CopyMusicFiles();
        }

        // The folder is named by local time to the second, so runs in different seconds get
        // separate backup folders.
        string oldConverterFileBackupDir = System.IO.Path.Combine(converter.InstallPath, converter.BackupFolderName, DateTime.Now.ToString("yyyyMMddHHmmss"));
        converter.CheckAndCopyOldGameConverterFiles(oldConverterFileBackupDir);
        
        Console.WriteLine("Game converted");
        System.Environment.Exit(0);
    }
}
