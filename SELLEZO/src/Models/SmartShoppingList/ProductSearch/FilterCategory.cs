/*
 * Holds one filter label and its selected state for binding. Each setter notifies on every
 * assignment, without an equality check, and Clone gives a shallow copy whose two fields can
 * change without affecting the original.
 */
namespace SELLEZO.Models.SmartShoppingList.ProductSearch
{
	public class FilterCategory: Helpers.ObservableObject
    {
        #region members
        string category = "";
        bool isSelected;
        #endregion

        #region properties

        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                NotifyPropertyChanged(nameof(Category));
            }
        }

        public bool IsSelected
        {
            get 
            { 
                return isSelected; 
            }
            set
            {
                isSelected = value;
				NotifyPropertyChanged(nameof(IsSelected));
            }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies both fields; the string is shared, but assigning either property
        /// on the copy leaves the original untouched.
        /// </summary>
        public FilterCategory Clone()
        {
            return (FilterCategory)this.MemberwiseClone();
        }
    }
}
