using CsvHelper.Configuration;
using System.Collections.Generic;
using System.IO;

namespace GraphOfSystemDependencies.Structures
{
    /// <summary>
    /// Базовый класс набора данных, загружаемого из выгрузки в csv-формате
    /// </summary>
    /// <typeparam name="T">Тип записи выгрузки</typeparam>
    public class DataAsset<T>
    {
        /// <summary>
        /// Карта колонок выгрузки для CsvHelper
        /// </summary>
        public ClassMap MapForImportFromCsv { get; set; }

        /// <summary>
        /// Загруженные записи; пустой список, пока ничего не прочитано
        /// </summary>
        public List<T> Data { get; set; } = new List<T>();

        public DataAsset(ClassMap mapForImportFromCsv)
        {
            MapForImportFromCsv = mapForImportFromCsv;
        }

        /// <summary>
        /// Загружает выгрузку по умолчанию из текущей директории (имя файла - имя сущности, например ItSystemDependence.csv)
        /// </summary>
        public virtual bool Import()
        {
            return ImportFromFile(Path.Combine(Directory.GetCurrentDirectory(), typeof(T).Name + ".csv"));
        }

        /// <summary>
        /// Загружает выгрузку, выбранную пользователем в диалоговом окне
        /// </summary>
        public virtual bool ImportFromNewFile()
        {
            string pathToFile = ImportDataFromCsv.FindCsvFile(Directory.GetCurrentDirectory());

            if (string.IsNullOrEmpty(pathToFile))
                return false;

            return ImportFromFile(pathToFile);
        }

        /// <summary>
        /// Если выбор выгрузки отменён (ByTemplate вернул null), ранее загруженные данные остаются
        /// </summary>
        private bool ImportFromFile(string pathToFile)
        {
            var result = ImportDataFromCsv.ByTemplate<ClassMap, T>(pathToFile, MapForImportFromCsv, typeof(T).Name);

            if (result == null)
                return false;

            Data = result;
            return true;
        }
    }
}
