/*
 * Bindable sort option with a caption and selection flag.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models.Coupons
{
    /// <summary>
    /// SortByModel
    /// </summary>
    public class SortByModel : ObservableObject
    {
        /// <summary>
        /// Backing field for IsSelected. Caption is a plain auto-property and does not go through
        /// SetProperty.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// IsSelected
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }

}
