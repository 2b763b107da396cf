/*
 * Holds category and department data for product filtering. Only Category.IsSelected raises a
 * change notification; every other property is a plain auto-property that updates bindings only
 * when re-read. Department keeps its subdepartments as untyped objects.
 */
using System.Collections.Generic;
using SELLEZO.Helpers;

namespace SELLEZO.Models.SmartShoppingList.ProductSearch
{
    public class Category : ObservableObject
    {
        private bool _isSelected;
        public int CategoryID { get; set; }
        public int CategoryNum { get; set; }
        public string CategoryDesc { get; set; }
        public int MerchSubdepartmentID { get; set; }
        public List<Subcategory> Subcategories { get; set; }
        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsSelected { get => _isSelected;
            set
            {
                _isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }
    }

    public class Department
    {
        public int merchDepartmentID { get; set; }
        public string merchDepartmentDesc { get; set; }
        public List<object> merchSubdepartments { get; set; }
    }
}
