/*
 * View model for one entry of the command category filter. DisplayName and ContainsCommand both
 * treat a null CategoryName as the entry for every command, and a named category matches commands
 * by exact, case-sensitive string equality.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    // Категория команд в форме настройки сочетаний клавиш; категория null - все команды
    internal class ShellCommandCategoryVM : ViewModelBase
    {
        public ShellCommandCategoryVM(string categoryName)
        {
            CategoryName = categoryName;
        }

        public string CategoryName { get; private set; }

        public string DisplayName => CategoryName ?? (IoC.LanguageIsEnglish ? "All commands" : "Все команды");

        public bool ContainsCommand(IShellCommand command)
        {
            return CategoryName == null || command.CategoryName == CategoryName;
        }
    }
}
