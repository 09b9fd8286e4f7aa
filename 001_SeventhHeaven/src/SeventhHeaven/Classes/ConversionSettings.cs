/*
 * Holds one settable install path string, which stays null until assigned.
 */
namespace SeventhHeaven.Classes
{
    public class ConversionSettings
    {
        public string InstallPath { get; set; }
    }
}
