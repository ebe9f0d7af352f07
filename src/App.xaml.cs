using System.Windows;

namespace GraphOfSystemDependencies
{
    /// <summary>
    /// Приложение; при запуске открывает главное окно (StartupUri в App.xaml)
    /// </summary>
    public partial class App : Application
    {
    }
}
