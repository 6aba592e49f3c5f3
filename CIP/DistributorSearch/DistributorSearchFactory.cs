/*
 * Keeps one shared list of distributor search engines that the static constructor builds once, and
 * hands back the engine whose configured name matches a requested name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using SYDALIX.CIP.DistributorSearch.Arrow;
using SYDALIX.CIP.DistributorSearch.DigiKey;
using SYDALIX.CIP.DistributorSearch.Future;
using SYDALIX.CIP.DistributorSearch.Mouser;
using SYDALIX.CIP.DistributorSearch.Premier;

namespace SYDALIX.CIP.DistributorSearch {

    public class DistributorSearchFactory {
        /// <summary>
        /// Static, so every caller shares the same list, and SearchEngines returns this list
        /// itself.
        /// </summary>
        private static List<IDistributorSearch> searchEngines;

        public static List<IDistributorSearch> SearchEngines
        {
            get { return DistributorSearchFactory.searchEngines; }
        }

        static DistributorSearchFactory() {
            searchEngines = new List<IDistributorSearch>();
            searchEngines.Add(new ArrowSearch());
            searchEngines.Add(new DigiKeySearch());
            searchEngines.Add(new FutureSearch());
            searchEngines.Add(new MouserSearch());
            searchEngines.Add(new PremierSearch());
        }

        public static IDistributorSearch CreateDistributorSearch(string distributor) {
            IDistributorSearch result = null;

            // The loop never stops early, so if several engines share a name ignoring case, the
            // last one wins. With no match, null is returned. A null distributor throws when
            // Equals is called.
            foreach (IDistributorSearch search in searchEngines)
                if (distributor.Equals(search.Configuration.Name, StringComparison.InvariantCultureIgnoreCase))
                    result = search;

            return result;
        }
    }
}
