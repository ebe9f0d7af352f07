using CsvHelper.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace GraphOfSystemDependencies.Structures
{
    /// <summary>
    /// Класс данных для графического представления схемы зависимостей систем
    /// </summary>
    public class DataAssetForGraph : DataAsset<Entities.ItSystemDependence>
    {
        /// <summary>
        /// When no map is passed, the default CSV map for ItSystemDependence is used so that import
        /// always has column bindings.
        /// </summary>
        public DataAssetForGraph(ClassMap mapForImportFromCsv = null) : base(mapForImportFromCsv)
        {
            if (mapForImportFromCsv == null)
                MapForImportFromCsv = new Entities.MapsForImportFromCsv.ItSystemDependence();
        }


        public override bool ImportFromNewFile()
        {
            // FixData runs only after a successful import, so a failed import leaves the loaded
            // rows untouched.
            bool result = base.ImportFromNewFile();

            if (result)
            {
                FixData();
            }

            return result;
        }
        public override bool Import()
        {
            bool result = base.Import();

            if (result)
            {
                FixData();
            }

            return result;
        }

        /// <summary>
        /// Вынесение семейства сервиса в отдельное поле, если данное семейство указано в названии сервиса в исходном файле
        /// </summary>
        public void FixData()
        {
            // Leading non-letter characters of ConsumerName are a family prefix. For example
            // "12_3Billing" becomes ConsumerName "Billing" and, if ConsumerRisId is not already
            // positive, ConsumerRisId 12.
            foreach (var i in Data)
            {
                int index = 0;

                //ищем первый индекс, на котором в строке стоит буква, если он больше 0, то это означает, что у сервиса указано семейства

                foreach (char c in i.ConsumerName)
                {
                    if (char.IsLetter(c))
                        break;

                    index++;
                }

                if (index == 0) //семейство не указано
                {
                    continue;
                }

                // The prefix is stripped from the name even when the ID is kept, so the name is
                // always normalised.
                string familyName = i.ConsumerName.Substring(0, index);

                i.ConsumerName = i.ConsumerName.Substring(index);

                // A positive ID read from the CSV takes precedence over one derived from the name.
                if (i.ConsumerRisId > 0)
                {
                    continue;
                }

                int risId;
                // Only the part before the first underscore is used, so "12_3" yields 12 and not
                // 123.
                if (familyName.Contains("_"))
                {
                    int idFamilyCutter = familyName.IndexOf("_");
                    familyName = familyName.Substring(0, idFamilyCutter);
                }

                // If no digits remain, TryParse fails and the ID becomes 0.
                int.TryParse(string.Join("", familyName.Where(c => char.IsDigit(c))), out risId);
                i.ConsumerRisId = risId;

            }
        }

        /// <summary>
        /// Получить все RIS Id сервисов-потребителей
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllConsumersRisIds()
        {
            // The result holds each ID once, in order of first appearance; rows without a derived
            // ID contribute 0.
            return Data.Select(i => i.ConsumerRisId).Distinct().ToList();
        }

        /// <summary>
        /// Получить все RIS Id сервисов-поставщиков
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllProvidersRisIds()
        {
            return Data.Select(i => i.ProviderRisId).Distinct().ToList();
        }
    }
}
