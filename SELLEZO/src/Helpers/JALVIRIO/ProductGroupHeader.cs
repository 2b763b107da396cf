/*
 * One titled group of ProductDisplay items for a grouped list. Name is the header text, and the
 * collection raises change events as items are added or removed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SELLEZO.Models.SmartShoppingList;

namespace SELLEZO.Helpers.JALVIRIO
{
    public class ProductGroupHeader : ObservableCollection<ProductDisplay>
    {
        public string Name { get; private set; }

        public ProductGroupHeader(string name) : base()
        {
            this.Name = name;
        }

        public ProductGroupHeader(string name, IEnumerable<ProductDisplay> source) : base(source)
        {
            this.Name = name;
        }
    }
}
