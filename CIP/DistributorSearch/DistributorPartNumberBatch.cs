/*
 * Runs the single-part search for each number in turn and collects the results in a dictionary
 * keyed by part number. Two database properties link the run to whoever started it:
 * DistributorSyncCancel is read before each part, and DistributorSyncProgress is written as the
 * run goes on.
 */
using System;
using System.Collections.Generic;

namespace SYDALIX.CIP.DistributorSearch
{
    /// <summary>
    /// Searches a distributor for many distributor part numbers, one at a time, as a distributor sync does:
    /// stops when DistributorSyncCancel is "true", reports DistributorSyncProgress, retries a failed search once.
    /// </summary>
    public static class DistributorPartNumberBatch
    {
        public static SerializableDictionary<string, DistributorFieldValueSet> Search(IDistributorSearch engine, List<string> distributorPartNumbers)
        {
            SerializableDictionary<string, DistributorFieldValueSet> details = new SerializableDictionary<string, DistributorFieldValueSet>();
            for (int i = 0; i < distributorPartNumbers.Count; i++)
            {
                // Cancelling returns the parts found so far, not an empty result.
                if (Global.dbAdapter.GetProperty("DistributorSyncCancel", "false") == "true")
                {
                    Global.dbAdapter.SetProperty("DistributorSyncProgress", "User Canceled");
                    return details;
                }
                // Progress is written at every fifth index, counting from zero: 12 parts report 0,
                // 5 and 10 of 12.
                if (i % 5 == 0)
                    Global.dbAdapter.SetProperty("DistributorSyncProgress", string.Format("Searching {0} for part ({1} of {2})", engine.Configuration.Name, i, distributorPartNumbers.Count));

                // At most two attempts, with a one-second pause after each failure; a part that
                // fails both times gets no entry, and a repeated part number overwrites its
                // earlier entry.
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    try
                    {
                        details[distributorPartNumbers[i]] = engine.DistributorPartNumberSearch(distributorPartNumbers[i]);
                        break;
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            return details;
        }
    }
}
