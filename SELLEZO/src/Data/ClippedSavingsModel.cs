/*
 * Describes one clipped saving as a SQLite row keyed by CampaignID, so each campaign can appear
 * only once in the table.
 */
using System;
using SQLite;
using SELLEZO.Helpers;

namespace SELLEZO.Data
{
    public class ClippedSavingsModel
    {
        [PrimaryKey]
        public string CampaignID { get; set; }

        public string AccountID { get; set; }

        public string Name { get; set; }

        public string SavingsValue { get; set; }

        public string Description { get; set; }

        public string ImgURL { get; set; }

        public string Disclaimer { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// ExpDate is the one date-typed field; the amounts and quantities are kept as text exactly
        /// as given.
        /// </summary>
        public DateTime ExpDate { get; set; }

        public string SavingsAmount { get; set; }

        public bool IsLoaded { get; set; }

        public bool IsForYou { get; set; }
        public string MinimumQuantity { get; set; }
        public string QualifiedProducts { get; set; }
    }
}
