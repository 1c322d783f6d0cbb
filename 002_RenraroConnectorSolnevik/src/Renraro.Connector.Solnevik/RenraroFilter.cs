/*
 * Holds the criteria for one query: a website ID, an optional ID list, whether related SKUs load,
 * a resume ID, a date window and an optional sort. Each constructor fills a different subset, and
 * whatever it leaves alone stays null.
 */
using System;
using System.Collections.Generic;

namespace Renraro.Connector.Solnevik
{
    public class RenraroFilter
    {
        public String WebSiteId { get; private set; }
        public IEnumerable<string> FilterIdList { get; private set; }
        public bool? LoadRelatedSKUs { get; private set; }
        public string LastProcessedId;
        public DateTime? FromDateTime;
        public DateTime? ToDateTime;
        public string SortFieldName { get; private set; }
        public SortDirection? SortDirection { get; private set; }

        public RenraroFilter()
        {
            ResetFilter();
        }
        public RenraroFilter(SolnevikParameters solnevikParameters)
        {
            // A null parameters object leaves every property null.
            if (solnevikParameters != null)
            {
                WebSiteId = solnevikParameters.WebSiteId;
                LoadRelatedSKUs = solnevikParameters.LoadRelatedSkus;
            }
        }
        public RenraroFilter(SolnevikParameters solnevikParameters = null, IEnumerable<string> solnevikIds = null) : this(solnevikParameters)
        {
            FilterIdList = solnevikIds;
        }
        public RenraroFilter(String webSiteId, string lastProcessedId, DateTime fromDateTime, DateTime toDateTime, string solnevikSortField, SortDirection sortDirection) : this()
        {
            WebSiteId = webSiteId;
            LastProcessedId = lastProcessedId;
            // ToLocalTime treats an Unspecified Kind as UTC and leaves a Local value unchanged, so
            // an unmarked time is shifted as if it were UTC.
            FromDateTime = fromDateTime.ToLocalTime();
            ToDateTime = toDateTime.ToLocalTime();
            
            setSorting(solnevikSortField, sortDirection);
        }
        
        /// <summary>
        /// An empty or null field name clears the sort entirely and discards the given direction.
        /// </summary>
        private void setSorting(string sortFieldName, SortDirection sortDirection)
        {
            if (!string.IsNullOrEmpty(sortFieldName))
            {
                SortFieldName = sortFieldName;
                SortDirection = sortDirection;
            }
            else
            {
                SortFieldName = null;
                SortDirection = null;
            }
        }

        /// <summary>
        /// LastProcessedId is not reset here, so a reused filter keeps its resume point.
        /// </summary>
        public void ResetFilter()
        {
            WebSiteId = null;
            FilterIdList = null;
            LoadRelatedSKUs = null;
            FromDateTime = null;
            ToDateTime = null;
            SortFieldName = null;
            SortDirection = null;
        }
    }
}
