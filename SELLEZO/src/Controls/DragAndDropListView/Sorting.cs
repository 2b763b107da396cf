using Xamarin.Forms;

namespace SELLEZO.Controls.DragAndDropListView
{
    /// <summary>
    /// The attached IsSortable property of a ListView whose rows can be dragged into a new order;
    /// the Android ListViewOrderableEffect allows a drag while it is true.
    /// </summary>
    public static class Sorting
    {
        public static readonly BindableProperty IsSortableProperty =
            BindableProperty.CreateAttached("IsSortable", typeof(bool), typeof(Sorting), false);

        public static bool GetIsSortable(BindableObject view)
        {
            return (bool)view.GetValue(IsSortableProperty);
        }

        public static void SetIsSortable(BindableObject view, bool value)
        {
            view.SetValue(IsSortableProperty, value);
        }
    }
}
