using System.Windows;

namespace ContraLauncher
{
    /// <summary>Главное окно лаунчера Контра Сити.</summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Loads the XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
