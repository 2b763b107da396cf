/*
 * Backs the popup where a shopper edits the note on the product shown by a parent
 * SSLProductOverviewViewModel. The constructor copies the product's current note into NoteText.
 * GenericCommand then handles "back", which only closes the popup, and "done", which writes the
 * trimmed text onto the selected product and saves it through the parent's UpdateProduct with
 * ProductUpdateType.AddNote. A successful save closes the popup and shows a toast worded by
 * whether the note was added, changed or cleared.
 */
using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class ProductNoteViewModel : SSLViewModel
    {
        #region Private

        /// <summary>
        /// The overview view model whose SelectedProduct holds the note; "done" reads and assigns
        /// that product's Notes directly.
        /// </summary>
        private readonly SSLProductOverviewViewModel parenViewModel;
        private string noteText;

        #endregion

        #region Binding Properties

        public string NoteText
        {
            get => noteText;
            set => SetProperty(ref noteText, value);
        }


        #endregion
    
        #region Command Properties        

        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethod));

        ICommand genericCommand;

        #endregion
    
        #region Constructors        

        public ProductNoteViewModel(SSLProductOverviewViewModel parentViewModel)
        {
            this.parenViewModel = parentViewModel;
            // A null note becomes an empty string, so the NoteText.Trim() calls in "done" have a
            // value to work on.
            NoteText = string.IsNullOrEmpty(parentViewModel.SelectedProduct.Notes) ? string.Empty : parentViewModel.SelectedProduct.Notes;
        }

        #endregion

        #region Command Methods

        private async void GenericActionMethod(object commandParameter)
        {
            // A true result from SetClicked ends the call before the try, so the matching
            // ClickDone in finally runs only for calls that passed this check.
            var kwee = elm.SetClicked("GenericActionMethod");
            if (kwee)
            {
                return;  
            }
            try
            {
                string command = commandParameter as string;
                if (command != null)
                {
                    switch (command)
                    {
                        case "back":
                            await PopupNavigation.Instance.PopAsync(true);     
                            return;
                        case "done":

                            // Nothing is saved when the old note and the text are both blank, or
                            // when the old note equals the trimmed text; for example, old "milk"
                            // and typed " milk " just close the popup.
                            if ((string.IsNullOrWhiteSpace(parenViewModel.SelectedProduct.Notes) && string.IsNullOrWhiteSpace(NoteText)) ||
                                (parenViewModel.SelectedProduct.Notes?.Equals(NoteText.Trim()) ?? false))
                            {
                                await PopupNavigation.Instance.PopAsync(true);
                                return;
                            }
                            // Adding note to product
                            await ShowOrHideBusyIndicator(true);
                            var oldNote = parenViewModel.SelectedProduct.Notes;
                            // The trimmed text is assigned before UpdateProduct runs, and oldNote
                            // keeps the previous value so the service receives both.
                            parenViewModel.SelectedProduct.Notes = NoteText.Trim();
                            var newNote = parenViewModel.SelectedProduct.Product.Notes;
                            var result = await parenViewModel.UpdateProduct(parenViewModel.SelectedProduct.Product, oldNote, ProductUpdateType.AddNote);
                            await ShowOrHideBusyIndicator(false);
                            if (result)
                            {
                                //Adding/Updating/Deleting Note was sucessfull.
                                await PopupNavigation.Instance.PopAsync(true);
                                // An empty new note reads as removed, an empty old note with a new
                                // one reads as added, and anything else reads as updated; for
                                // example, old empty and new "eggs" gives NOTE_ADDED.
                                if (string.IsNullOrEmpty(newNote))
                                {
                                    Toast.ShowToastAsync(ToastType.Success, Constants.Strings.NOTE_REMOVED);
                                }
                                else if (string.IsNullOrEmpty(oldNote) && !string.IsNullOrEmpty(newNote))
                                {
                                    Toast.ShowToastAsync(ToastType.Success, Constants.Strings.NOTE_ADDED);
                                }
                                else
                                {
                                    Toast.ShowToastAsync(ToastType.Success, Constants.Strings.NOTE_UPDATED);
                                }
                            }
                            else
                            {
                                Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to add note to item.");
                            }
                            return;
                        default:
                            return;
                    };
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                return;
            }
            finally
            {
                elm.ClickDone("GenericActionMethod");
            }
        }

        #endregion
    }
}
