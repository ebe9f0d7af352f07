/*
 * Keeps two filter lists, consumer RIS IDs and provider names, and tests a dependency against
 * both; an empty list lets every value through, so a dependency passes when it matches each
 * non-empty list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GraphOfSystemDependencies.Entities;

namespace GraphOfSystemDependencies.Unloads
{
    public class Filter : INotifyPropertyChanged
    {
        private List<int> _risIdFilters = new List<int>();     
        public List<int> RisIdFilters
        {
            get
            {
                return _risIdFilters;
            }
            set
            {
                // Null is replaced with an empty list, so IsPassed needs no null check and null
                // means no filtering.
                if (value == null) { _risIdFilters = new List<int>(); }
                else _risIdFilters = value;
            }
        }

        private List<string> _serviceNamesFilters = new List<string>();
        public List<string> ServiceNamesFilters
        {
            get
            {
                return _serviceNamesFilters;
            }
            set
            {
                if (value == null) { _serviceNamesFilters = new List<string>(); }
                else _serviceNamesFilters = value;
            }
        }

        /// <summary>
        /// Проходит ли взаимодействие фильтры: RIS ID потребителя и наименование поставщика; пустой список не фильтрует
        /// </summary>
        public bool IsPassed(ItSystemDependence dependence)
        {
            // For example, RisIdFilters {5} with empty ServiceNamesFilters passes ConsumerRisId 5
            // with any provider name and rejects ConsumerRisId 7.
            return (RisIdFilters.Count == 0 || RisIdFilters.Contains(dependence.ConsumerRisId))
                && (ServiceNamesFilters.Count == 0 || ServiceNamesFilters.Contains(dependence.ProviderName));
        }

        #region Реализация NotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        } 
        #endregion
    }
}
