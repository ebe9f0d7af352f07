using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace GraphOfSystemDependencies
{
    /// <summary>
    /// Класс для извлечения данных из csv-файлов
    /// </summary>
    public class ImportDataFromCsv
    {
        /// <summary>
        /// Метод для поиска выгрузки в csv-формате
        /// </summary>
        /// <param name="initialPath"></param>
        /// <returns></returns>
        public static string FindCsvFile(string initialPath)
        {
            //если передан некорректный путь - устанавливаем в текущую папку
            if (!Uri.IsWellFormedUriString(initialPath, UriKind.RelativeOrAbsolute))
            {
                // Also taken when initialPath is null, so the dialog always gets a starting
                // folder.
                initialPath = Directory.GetCurrentDirectory();
            }

            //создаём диалоговое окно и задаём параметры
            var dialog = new OpenFileDialog
            {
                DefaultExt = ".csv",
                AddExtension = true,
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "CSV (*.csv)|*.csv",
                InitialDirectory = initialPath,
                Multiselect = false
            };

            //если выгрузку не выбирают - возвращаем null
            if (!dialog.ShowDialog().Value)
            {
                // ShowDialog returns false when the dialog is cancelled, so null here means the
                // user declined to pick a file.
                return null;
            }

            //иначе - путь к выгрузке
            return dialog.FileName;
        }

        /// <summary>
        /// Метод для получения данных из csv-файла
        /// </summary>
        /// <typeparam name="T1">Тип маппера</typeparam>
        /// <typeparam name="T2">Тип списка данных в ClassMap</typeparam>
        /// <param name="pathToFile">Путь к файлу с данными</param>
        /// <param name="map">Маппер, в котором описывается структура csv</param>
        /// <param name="unloadName">Название выгрузки для сообщения об ошибке</param>
        /// <param name="configuration">Конфигурация при парсинге</param>
        /// <returns></returns>
        public static List<T2> ByTemplate<T1, T2>(string pathToFile, T1 map, string unloadName, CsvConfiguration configuration = null)
        {
            // The default uses invariant culture and lets CsvHelper detect the delimiter, so both
            // comma and semicolon exports parse.
            if (configuration == null)
            {
                //конфиг по умолчанию
                configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Encoding = Encoding.Default,
                    DetectDelimiter = true
                };
            }

            //результат

            var result = new List<T2>();

            // Set only after a full read succeeds; until then the loop keeps asking for another
            // file.
            var isFileRead = false;

            // Repeats until a file parses or the user cancels the picker, so the method returns
            // either the full record list or null.
            do
            {
                try
                {
                    // A missing file fails on opening and reaches the FileNotFoundException branch.
                    using (var fs = File.Open(pathToFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (var reader = new StreamReader(fs, Encoding.UTF8))
                        {
                            using (var csv = new CsvReader(reader, configuration))
                            {
                                // If map is not a ClassMap, null is registered and the read fails
                                // into the general error branch.
                                csv.Context.RegisterClassMap(map as ClassMap);
                                // ToList reads every record before any is added to result, so a
                                // malformed row leaves result empty and the user is asked again.
                                result.AddRange(csv.GetRecords<T2>().ToList());
                            }
                        }
                    }

                    isFileRead = true;
                }
                catch (FileNotFoundException)
                {

                    MessageBox.Show($"В текущей директории с приложением нет выгруки {unloadName}. Укажите необходимую выгрузку.",
                        "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);

                    // The retry starts from the working directory, not from the folder of the file
                    // that failed.
                    pathToFile = FindCsvFile(Directory.GetCurrentDirectory());

                    // Null or empty means the picker was cancelled, so the caller gets null rather
                    // than an empty list.
                    if (string.IsNullOrEmpty(pathToFile)) { return null; }
                }
                catch (Exception)
                {

                    MessageBox.Show($"Указана неверная выгрузка или её структура не соответствет необходимой. Укажите выгрузку: {unloadName}",
                        "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);

                    pathToFile = FindCsvFile(Directory.GetCurrentDirectory());

                    if (string.IsNullOrEmpty(pathToFile)) { return null; }
                }

            } while (!isFileRead);

            return result;
        }
    } 
}
