/*
 * Holds the loaded dependency list and derives its distinct consumer RIS IDs and provider names
 * from it; ListOfDependencies must be assigned before either method is called.
 */
using GraphOfSystemDependencies.Entities;
using System.Collections.Generic;
using System.Linq;

namespace GraphOfSystemDependencies.Unloads
{
    public class BrireraCsv
    {
        public List<ItSystemDependence> ListOfDependencies { get; set; }

        public List<int> GetAllRisIds()
        {
            return ListOfDependencies.Select(i => i.ConsumerRisId).Distinct().ToList();
        }

        public List<string> GetAllServicesNames()
        {
            return ListOfDependencies.Select(i => i.ProviderName).Distinct().ToList();
        }
    }
}
