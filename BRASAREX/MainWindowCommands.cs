/*
 * Holds one instance of each of the eight main window commands in static properties, which the
 * static constructor fills before any of them can be read, so every reader of a property gets the
 * same command object.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Single shared instances of the main window commands, created once when the class is first
    /// used.
    /// </summary>
    static internal class MainWindowCommands
    {
        /// <summary>
        /// Setters are private, so only the static constructor assigns these; other code can read a
        /// command but not replace it.
        /// </summary>
        static public CreateNewSchemaCommand          CreateNewSchemaCommand { get; private set; }
        static public SaveSchemaShellCommand          SaveSchemaCommand { get; private set; }
        static public OpenSchemaCommand               OpenSchemaCommand { get; private set; }
        static public OpenAboutWindowCommand          OpenAboutWindowCommand { get; private set; }
        static public OpenChangeLogCommand            OpenChangeLogCommand { get; private set; }
        static public OpenMainPropertiesWindowCommand OpenMainPropertiesWindowCommand { get; private set; }
        static public OpenTechSupportSiteCommand      OpenTechSupportSiteCommand { get; private set; }
        static public PrintAllCommand                 PrintCommand { get; private set; }

        /// <summary>
        /// Runs once, on first access to any member; if a command constructor throws here, every
        /// later access to the class fails.
        /// </summary>
        static MainWindowCommands()
        {
            CreateNewSchemaCommand = new CreateNewSchemaCommand();
            SaveSchemaCommand = new SaveSchemaShellCommand();
            OpenSchemaCommand = new OpenSchemaCommand();
            OpenAboutWindowCommand = new OpenAboutWindowCommand();
            OpenChangeLogCommand = new OpenChangeLogCommand();
            OpenMainPropertiesWindowCommand = new OpenMainPropertiesWindowCommand();
            OpenTechSupportSiteCommand = new OpenTechSupportSiteCommand();
            PrintCommand = new PrintAllCommand();
        }
    }
}
