using System;
using System.IO;
using System.Threading;

namespace ContraLauncher.Core
{
    /// <summary>Самообновление лаунчера: очистка после замены.</summary>
    public static class SelfUpdate
    {
        /// <summary>
        /// Удаляет старый лаунчер (--remove-old). Старый процесс может ещё
        /// завершаться и держать файл, поэтому пробуем несколько раз.
        /// Никогда не бросает исключений: иначе окно не откроется.
        /// </summary>
        public static void CleanupOld()
        {
            string path = App.RemoveOldPath;
            // Up to 10 tries with 300 ms pauses, about 3 seconds in all; a file still locked after
            // that stays in place.
            for (int attempt = 0; attempt < 10; attempt++)
            {
                try
                {
                    // Rechecked on every try, so a file gone meanwhile ends the loop.
                    if (string.IsNullOrEmpty(path) || !File.Exists(path))
                        return;
                    File.Delete(path);
                    return;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    Thread.Sleep(300); // файл ещё занят старым процессом
                }
                catch (Exception)
                {
                    return; // неверный путь и т. п.: оставляем как есть
                }
            }
        }
    }
}
