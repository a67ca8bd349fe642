/*
 * Builds the window title from the assembly title attribute followed by a short version number,
 * computing it again on each read of Title.
 */
using System.Reflection;

namespace L_3_Configuration_Tool.ViewModels
{
    internal class MainWindowViewModel : BaseViewModel
    {

        public MainWindowViewModel()
        {

        }

        public string Title
        {
            get
            {
                var version = Assembly.GetEntryAssembly().GetName().Version;

                string versionText = string.Format("{0}.{1}", version.Major, version.Minor);

                // The title is read from the executing assembly but the version from the entry
                // assembly.
                AssemblyTitleAttribute titleAttribute =
                (AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));

                return titleAttribute.Title + " " + versionText;
            }
        }

    }
}
