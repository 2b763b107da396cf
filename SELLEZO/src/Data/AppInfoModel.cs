/*
 * Row shape for a SQLite table holding tutorial versions and a tooltip flag; a new row shows the
 * tooltip.
 */
using SQLite;

namespace SELLEZO.Data
{
    public class AppInfoModel
    {
        [PrimaryKey]
        public int ID { get; set; }
        public string CurrentSSLTutorialVersion { get; set; }
        public string CurrentSavingsDCTutorialVersion { get; set; }
        public bool ShowSSLSearchTooltip { get; set; } = true;
    }
}
