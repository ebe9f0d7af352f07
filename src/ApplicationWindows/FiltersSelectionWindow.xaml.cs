using System.Windows;

namespace GraphOfSystemDependencies.ApplicationWindows
{
    /// <summary>
    /// Окно выбора фильтров; списки и кнопки перемещения обслуживает FilterSelectionController
    /// </summary>
    public partial class FiltersSelectionWindow : Window
    {
        public FiltersSelectionWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Закрывает окно с подтверждением выбора (кнопка "Отмена" закрывает его без подтверждения)
        /// </summary>
        private void Ok_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
