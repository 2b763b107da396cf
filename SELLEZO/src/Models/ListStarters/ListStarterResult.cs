/*
 * Holds a page of list starters alongside a total count and a result count.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLEZO.Models.ListStarters
{
    public class ListStarterResult
    {
        public int TotalCount { get; set; }
        public int ResultCount { get; set; }
        public List<ListStarter> ListStarters { get; set; }
    }
}
