/*
 * Maps CSV columns onto Entities.ItSystemDependence for CsvHelper. Columns are accepted under
 * either of two header names, and custom converters reduce text to numbers or yes/no values.
 */
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System.Linq;

namespace GraphOfSystemDependencies.Entities.MapsForImportFromCsv
{
    public static class TypeConverters
    {
        /// <summary>
        /// Класс-конвертер, приводящий строку из CSV в число
        /// </summary>
        public class IntConverter : DefaultTypeConverter
        {
            /// <summary>
            /// Keeps only the digits found up to and including the first underscore, so "12_34
            /// Name" becomes "12_", which gives 12. Without an underscore every digit counts, so
            /// "ID 7a8" gives 78. If there are no digits or the number overflows, TryParse fails
            /// and leaves result at 0.
            /// </summary>
            public override object ConvertFromString(string text, CsvHelper.IReaderRow row, MemberMapData memberMapData)
            {
                int result;

                int index = text.IndexOf("_");
                if (index != -1)
                {
                    string risIdText = text.Substring(0, index + 1);
                    
                    int.TryParse(string.Join("", risIdText.Where(c => char.IsDigit(c))), out result);
                    return result;
                }
                else
                {
                    int.TryParse(string.Join("", text.Where(c => char.IsDigit(c))), out result);
                    return result;
                }

            }
        }

        /// <summary>
        /// Класс-конвертер, приводящий строку из CSV в число с возможностью быть названным нулевым
        /// </summary>
        public class NullableIntConverter : DefaultTypeConverter
        {
            public override object ConvertFromString(string text, CsvHelper.IReaderRow row, MemberMapData memberMapData)
            {
                int result;

                // Unlike IntConverter, this returns null instead of 0 when there are no digits or
                // the number does not fit in an int.
                if (int.TryParse(string.Join("", text.Where(c => char.IsDigit(c))), out result))
                {
                    return result;
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Класс-конвертер, приводящий строку из CSV в булеву форму
        /// </summary>
        public class BoolConverter : DefaultTypeConverter
        {
            public override object ConvertFromString(string text, CsvHelper.IReaderRow row, MemberMapData memberMapData)
            {
                // Any text counts as true unless, lower-cased and with spaces removed, it contains
                // "не". So "Не влияет" becomes "невлияет", which gives false, and an empty cell
                // gives true.
                bool result = true;

                if (text.ToLower().Replace(" ", "").Contains("не"))
                {
                    result = false;
                }
                return result;
            }
        }
    }
    /// <summary>
    /// Класс-карта "Взаимодействие ИС", служит для указания методу Import() класса DataAsset из нужного CSV-файла колонки из которого нужно брать данные
    /// </summary>
    public class ItSystemDependence : ClassMap<Entities.ItSystemDependence>
    {
        public ItSystemDependence()
        {
            // CsvHelper accepts a column under any of the listed header names. Members marked
            // Optional keep their default value when the column is missing, and ProviderRisId uses
            // CsvHelper's default int conversion.
            Map(i => i.ConsumerRisId).Name("ID из РИС", "RISID потребителя").TypeConverter<TypeConverters.IntConverter>();
            Map(i => i.ConsumerName).Name("Наименование ИС", "Наименование потребителя");
            Map(i => i.ProviderRisId).Name("RISID поставщика").Optional();
            Map(i => i.ProviderName).Name("Сервисы/смежные ИС", "Наименование поставщика");
            Map(i => i.UsedTechnology).Name("Используемая технология").Optional();
            Map(i => i.IsCriticalLink).Name("Влияние недоступности ИС на сервисы/смежные ИС").TypeConverter<TypeConverters.BoolConverter>().Optional();
        }
    }
}
