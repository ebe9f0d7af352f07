using GraphOfSystemDependencies.Entities;
using System.Collections.Generic;
using System.Linq;

namespace GraphOfSystemDependencies.Structures
{
    /// <summary>
    /// Holds the dependency list and the settings that control automatic import.
    /// </summary>
    public class MainDataAsset
    {
        private List<ItSystemDependence> _listOfDependencies;
        private DataAssetSettings _settings;

        public List<ItSystemDependence> ListOfDependencies
        {
            get
            {
                // With auto-import allowed, the first read loads the default export; when that
                // import is cancelled the getter returns null.
                if (_listOfDependencies == null && Settings != null && Settings.IsAutoImportAllowed)
                {
                    var dataAsset = new DataAssetForGraph();
                    if (dataAsset.Import())
                        _listOfDependencies = dataAsset.Data;
                }
                return _listOfDependencies;
            }
            set
            {
                _listOfDependencies = value;
            }
        }
        public DataAssetSettings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }

        public MainDataAsset(DataAssetSettings settings = null)
        {
            Settings = settings;
        }

        /// <summary>
        /// Получить все RIS Id из списка зависимостей
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllRisIds()
        {
            // Throws if ListOfDependencies is null: not set, auto-import off or cancelled.
            return ListOfDependencies.Select(i => i.ConsumerRisId).Distinct().ToList();
        }

        /// <summary>
        /// Получить все названия сервисов из списка зависимостей
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllServicesNames()
        {
            // Despite the summary, these are provider names; each one is returned once.
            return ListOfDependencies.Select(i => i.ProviderName).Distinct().ToList();
        }
    }
}
