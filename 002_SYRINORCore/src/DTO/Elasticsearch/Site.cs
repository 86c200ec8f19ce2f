/*
 * Parses a comma-separated list of site ids into ElasticsearchSites entries whenever ControlSites
 * is assigned, keeping the text and the parsed list side by side.
 */
using System.Collections.Generic;
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class Site
    {
        public Site()
        {
        }
        /// <summary>
        /// Backing store for ControlSites, with carriage returns and line feeds removed.
        /// </summary>
        private string controlSites { get; set; }
        public int RoutingId { get; set; }
        public int TransactionId { get; set; }
        public List<ElasticsearchSites> Sites { get; set; }
        public string ControlSites {
            get
            {
                return controlSites;
            }
            set
            {
                // On null or empty input nothing changes, so controlSites and Sites keep whatever
                // they held before.
                if (!string.IsNullOrEmpty(value))
                {
                    this.controlSites = (value).Replace("\r", string.Empty).Replace("\n", string.Empty);
                    // The split uses the incoming value, not the stripped copy, and Sites is
                    // replaced with a new list on each non-empty set.
                    string[] sites = value.Split(',');
                    Sites = new List<ElasticsearchSites>();

                    foreach (var site in sites)
                    {
                        int x = 0;
                        // Tokens that fail to parse are dropped without error; int.TryParse
                        // tolerates surrounding whitespace, so "1, 2,x" yields site ids 1 and 2.
                        if (int.TryParse(site, out x))
                        {
                            Sites.Add(new ElasticsearchSites
                            {
                                SiteId = x
                            });
                        }
                    }
                }
            }
        }
    }
}
