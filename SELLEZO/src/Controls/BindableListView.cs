/*
 * Sends each tap on a row to the bound command and passes the AllowOrdering flag on to the
 * attached Sorting.IsSortable property of this same list. The constructor's ItemTapped
 * subscription links the tap to the command.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A ListView that runs ItemClickCommand with the tapped item; AllowOrdering tells the platform
    /// whether rows may be dragged into a new order.
    /// </summary>
    public class BindableListView : ListView
    {
        /// <summary>
        /// The change callback runs only when the value actually changes, so the default false is
        /// never copied. Sorting's own default is also false, so the two start out matching.
        /// </summary>
        public static readonly BindableProperty AllowOrderingProperty = BindableProperty.Create(nameof(AllowOrdering), typeof(bool), typeof(BindableListView), false, propertyChanged: (list, oldValue, newValue) => DragAndDropListView.Sorting.SetIsSortable(list, (bool)newValue));
        public bool AllowOrdering
        {
            get => (bool)GetValue(AllowOrderingProperty);
            set => SetValue(AllowOrderingProperty, value);
        }

        public static readonly BindableProperty ItemClickCommandProperty = BindableProperty.Create(nameof(ItemClickCommand), typeof(ICommand), typeof(BindableListView), null);
        public ICommand ItemClickCommand
        {
            get => (ICommand)GetValue(ItemClickCommandProperty);
            set => SetValue(ItemClickCommandProperty, value);
        }

        public BindableListView()
        {
            ItemTapped += OnItemTapped;
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tap is ignored when no command is bound or CanExecute refuses the tapped item. The
            // same item is passed to both CanExecute and Execute.
            if (ItemClickCommand != null && ItemClickCommand.CanExecute(e.Item))
            {
                ItemClickCommand.Execute(e.Item);
            }
        }
    }
}
