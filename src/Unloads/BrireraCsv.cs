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
            // Throws if ListOfDependencies is unset; duplicates are removed, keeping first-seen
            // order.
            var list = ListOfDependencies.Select(i => i.ConsumerRisId).Distinct().ToList();

            return list;
        }

        public List<string> GetAllServicesNames()
        {
            // Names differing only by case stay separate entries, since Distinct uses default
            // string equality.
            var list = ListOfDependencies.Select(i => i.ProviderName).Distinct().ToList();

            return list;
        }
    }
}
