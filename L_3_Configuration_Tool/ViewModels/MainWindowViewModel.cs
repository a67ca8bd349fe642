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
                var v = Assembly.GetEntryAssembly().GetName().Version;

                string vString = string.Format("{0}.{1}", v.Major, v.Minor);

                // The title is read from the executing assembly but the version from the entry
                // assembly.
                AssemblyTitleAttribute result =
                (AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));

                return result.Title.ToString() + " " + vString;
            }
        }

    }
}
