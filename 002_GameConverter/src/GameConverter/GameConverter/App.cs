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
    private void RunConvert(string steam_path, string ff7or_path)
    {
        StandAloneGameConverter converter = new StandAloneGameConverter(steam_path);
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

        string FF7orInstallDir = ff7or_path;

        converter.CopyGame(FF7orInstallDir);

        converter.InstallPath = FF7orInstallDir;

        converter.CreateMissingDirectories();
        string moviesPath = FF7orInstallDir + "\\data\\movies";
        converter.CopyMovieFilesToFolder(moviesPath);
        bool allMoviesExist = converter.AllMovieFilesExist(moviesPath);
        if (!allMoviesExist)
        {
            converter.CopyMovieFilesToFolder(moviesPath);
        }

        if (!converter.AllMusicFilesExist())
        {
            converter.CopyMusicFiles();
        }

        string oldConverterFileBackupDir = System.IO.Path.Combine(converter.InstallPath, converter.BackupFolderName, DateTime.Now.ToString("yyyyMMddHHmmss"));
        converter.CheckAndCopyOldGameConverterFiles(oldConverterFileBackupDir);
        
        Console.WriteLine("Game converted");
        System.Environment.Exit(0);
    }
}
