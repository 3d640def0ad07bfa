/*
 * Starts the launcher as a WPF app. A named mutex held for the whole process allows one running
 * instance per install folder. Startup then reads two command-line options into static properties,
 * hooks a crash handler, runs self-update cleanup and shows the main window; OnExit disposes the
 * mutex.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ContraLauncher.Core;

namespace ContraLauncher
{
    /// <summary>Точка входа: лаунчер Контра Сити (WPF).</summary>
    public partial class App : Application
    {
        /// <summary>
        /// Held from startup until OnExit, so a second launch from the same folder finds the name
        /// already owned.
        /// </summary>
        private static Mutex single;

        /// <summary>Версия лаунчера из сборки (AssemblyVersion).</summary>
        public static Version Version => typeof(App).Assembly.GetName().Version;

        /// <summary>Переопределение адреса сервера лаунчера: --server URL.</summary>
        public static string ServerOverride { get; private set; }

        /// <summary>--remove-old путь: удалить после замены.</summary>
        public static string RemoveOldPath { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // одиночный запуск (именованный мьютекс)
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\').ToLowerInvariant();
            // Trailing backslashes are trimmed and the path is lowercased, so launches of one
            // folder that differ only in case or a final slash map to the same mutex name.
            single = new Mutex(true, "ContraCityLauncher_" + folder.GetHashCode().ToString("x"),
                out bool first);
            if (!first)
            {
                MessageBox.Show("Лаунчер уже запущен.", "Контра Сити",
                    MessageBoxButton.OK, MessageBoxImage.Information);
                // Returning right after Shutdown keeps the duplicate instance from creating a
                // window or hooking handlers.
                Shutdown();
                return;
            }

            // аргументы: --server, --remove-old
            for (int i = 0; i < e.Args.Length - 1; i++)
            {
                if (e.Args[i] == "--server")
                    ServerOverride = e.Args[i + 1];
                else if (e.Args[i] == "--remove-old")
                    RemoveOldPath = e.Args[i + 1];
            }

            DispatcherUnhandledException += OnCrash;
            SelfUpdate.CleanupOld(); // очистка после самообновления
            base.OnStartup(e);

            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        private void OnCrash(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show("Ошибка лаунчера:\n" + e.Exception.Message,
                "Контра Сити", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking the exception handled keeps the app running after any UI-thread exception,
            // with only its message shown.
            e.Handled = true; // не даём приложению умереть
        }

        protected override void OnExit(ExitEventArgs e)
        {
            single?.Dispose();
            base.OnExit(e);
        }
    }
}
