/*
 * Backs a popup that lets the user pick a recipe's ingredients and add them to a shopping list.
 * The ingredient list is shared with the parent recipe detail view model. Every ingredient starts
 * selected, and the target list defaults to the one with the newest modified time in the caching
 * service, loaded in the background. Commands toggle all or single selections, keep CheckedCount
 * and the button text in step, and open a list chooser. On confirm, the selected ingredients are
 * split into new ad hoc products and quantity bumps, then the popup closes and the parent is asked
 * to show a result toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Recipes
{
    public class RecipeAddToShoppingListViewModel : RecipeBaseViewModel
    {
        private ISSLCachingService sslCachingService;

        private ISSLListOrganizerService sslOrganizerService;

        private string selectedShoppingListName;

        private ShoppingList selectedShoppingList;

        private List<Ingredients> ingredients = new List<Ingredients>();

        /// <summary>
        /// True while not every ingredient is selected, so it is the inverse of an all-selected
        /// flag and lets the view offer a select-all action.
        /// </summary>
        private bool isCheckAll = false;

        private int checkedCount = 0;

        public string SelectedShoppingListName
        {
            get => selectedShoppingListName;
            set
            {
                selectedShoppingListName = value;
                NotifyPropertyChanged(nameof(SelectedShoppingListName));
            }
        }

        public ShoppingList SelectedShoppingList
        {
            get => selectedShoppingList;
            set
            {
                selectedShoppingList = value;
                NotifyPropertyChanged(nameof(SelectedShoppingList));
            }
        }

        public List<Ingredients> Ingredients
        {
            get => ingredients;
            set
            {
                SetProperty(ref ingredients, value);
            }
        }

        public bool IsCheckAll
        {
            get => isCheckAll;
            set
            {
                SetProperty(ref isCheckAll, value);
            }
        }

        public int CheckedCount
        {
            get => checkedCount;
            set
            {
                SetProperty(ref checkedCount, value);

                // Uses the singular resource text when exactly one item is checked and the plural
                // text otherwise, including zero; e.g. 3 formats the plural text with 3.
                CTAButtonText = string.Format(checkedCount == 1 ? TranslateExtension.ProvideValue("AddCountItemText") : TranslateExtension.ProvideValue("AddCountItemsText"), checkedCount);
            }
        }

        public SingleRecipeDetailViewModel ParentVM;

        public RecipeAddToShoppingListViewModel(SingleRecipeDetailViewModel parentVM)
        {
            ParentVM = parentVM;
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            // Assigns the parent's list itself, so selection flags set here are seen by the parent
            // view model too.
            Ingredients = parentVM.Ingredients;
            // ToList copies only the list; the Ingredients objects are shared, so ForEach sets
            // IsSelected on the originals.
            Ingredients.ToList().ForEach(x => { x.IsSelected = true; });
            // Evaluates to false here, since every item was just selected.
            IsCheckAll = Ingredients.Any(x => !x.IsSelected);
            CheckedCount = Ingredients.Count(x => x.IsSelected);
            // Runs on a pool thread without being awaited, so SelectedShoppingList may still be
            // null when the popup first shows; the add command does nothing until it is set.
            Task.Run(async () => { await LoadLatestModifiedShoppingListAsync(); });
        }

        private ICommand genericCommand;
        public ICommand GenericCommand
        {
            get => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));
        }

        /// <summary>
        /// Dispatches on the parameter text, matched case-sensitively against "close", "check" and
        /// "UnCheck"; any other value does nothing but still passes through the click guard.
        /// </summary>
        private async void GenericActionMethodAsync(object param)
        {
            // When SetClicked returns true the click is ignored; otherwise the finally block's
            // ClickDone runs even after an exception.
            if (ClickRegulator.SetClicked())
            {
                return;
            }
            try
            {
                var type = Convert.ToString(param);

                switch (type)
                {
                    case "close":
                        await PopupNavigation.Instance.PopAsync();
                        break;

                    case "check":
                        Ingredients.ToList().ForEach(x => { x.IsSelected = true; });
                        // Assigning through the property also refreshes CTAButtonText.
                        CheckedCount = Ingredients.Count(x => x.IsSelected);
                        IsCheckAll = false;
                        break;

                    case "UnCheck":
                        Ingredients.ToList().ForEach(x => { x.IsSelected = false; });
                        CheckedCount = Ingredients.Count(x => x.IsSelected);
                        IsCheckAll = true;
                        break;
                }
            }
            catch (Exception exception)
            {
                ErrorHelper.ReportError(exception);
            }
            finally
            {
                ClickRegulator.ClickDone();
            }
        }

        private ICommand changeShoppingListCommand;
        public ICommand ChangeShoppingListCommand
        {
            get => changeShoppingListCommand ?? (changeShoppingListCommand = new Command(ChangeShoppingListCommandMethod));
        }

        private ICommand checkBoxCheckedCommand;

        public ICommand CheckBoxCheckedCommand
        {
            get => checkBoxCheckedCommand ?? (checkBoxCheckedCommand = new Command(CheckBoxCheckedCommandMethod));
        }

        private ICommand addToShoppingListCommand;
        public ICommand AddToShoppingListCommand
        {
            get => addToShoppingListCommand ?? (addToShoppingListCommand = new Command(AddToShoppingListCommandMethod));
        }

        /// <summary>
        /// Recomputes the tally from the IsSelected flags rather than tracking changes, so it is
        /// correct whichever checkbox changed; e.g. 4 ingredients with 3 selected give CheckedCount
        /// 3 and IsCheckAll true.
        /// </summary>
        private void CheckBoxCheckedCommandMethod()
        {
            if (ClickRegulator.SetClicked())
            {
                return;
            }
            try
            {
                CheckedCount = Ingredients.Count(x => x.IsSelected);
                IsCheckAll = CheckedCount != Ingredients.Count();
            }
            catch (Exception exception)
            {
                ErrorHelper.ReportError(exception);
            }
            finally
            {
                ClickRegulator.ClickDone();
            }
        }

        /// <summary>
        /// Splits the selected ingredients into new products and existing ones to bump, and sends
        /// each group in one service call. It then always closes the popup and reports the outcome
        /// to the parent.
        /// </summary>
        private async void AddToShoppingListCommandMethod()
        {
            // result holds only the outcome of the last service call made; errorTriggered records
            // a failure from either call, so the final toast uses both.
            bool result = false;
            int toAddVal = 0;
            int toUpdateVal = 0;
            bool errorTriggered = false;

            if (ClickRegulator.SetClicked())
            {
                return;
            }
            try
            {
                await ShowOrHideBusyIndicator(true);
                // With nothing checked or no list chosen, the body is skipped and result stays
                // false. The finally block still closes the popup and passes failure with count 0
                // to the parent.
                if (checkedCount > 0 && selectedShoppingList != null)
                {
                    List<Product> toAdd = new List<Product>();
                    List<Product> toUpdate = new List<Product>();

                    foreach (Ingredients ingradients in ingredients)
                    {
                        if (ingradients.IsSelected)
                        {
                            // Matches an existing ad hoc product by exact equality of TagLine1
                            // with the ingredient text; only the first match is used.
                            var existing = selectedShoppingList.AdhocProducts.Where(p => p.TagLine1 == ingradients.IngredientsValue).ToList()?.FirstOrDefault();
                            if (existing != null)
                            {
                                // Changes the product object held by SelectedShoppingList
                                // directly, before the update call is made.
                                existing.Quantity += 1;
                                toUpdate.Add(existing);
                            }
                            else
                            {
                                // A new entry is a generic ad hoc item with quantity 1, a fresh
                                // GUID id and the current member as creator.
                                var item = new Product()
                                {
                                    ProductId = Guid.NewGuid().ToString(),
                                    TagLine1 = ingradients.IngredientsValue,
                                    CatDesc = Strings.GENERIC_ITEMS,
                                    CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                                    CreatedDate = DateTime.Now,
                                    ProductWDCode = 0,
                                    IsAdhoc = true,
                                    Quantity = 1,
                                    FrontImage = "genericitemicon.png",
                                    FrontThumbImage = "adhocproduct.png"
                                };
                                toAdd.Add(item);
                            }
                        }
                    }
                    // Example: 3 selected ingredients, one already on the list, give toAdd 2 and
                    // toUpdate 1, and the parent's toast receives count 3.
                    if (toAdd.Count > 0)
                    {
                        toAddVal = toAdd.Count();
                        result = await sslOrganizerService.AddMultipleProductsToShoppingList(selectedShoppingList, toAdd);
                        if (!result)
                        {
                            errorTriggered = true;
                        }
                    }
                    if (toUpdate.Count > 0)
                    {
                        toUpdateVal = toUpdate.Count();
                        result = await sslOrganizerService.UpdateMultipleProductsToShoppingList(selectedShoppingList, toUpdate);
                        if (!result)
                        {
                            errorTriggered = true;
                        }
                    }
                    if (!errorTriggered)
                    {
                        // Sent only when neither call failed, signalling "RefreshShoppingList" to
                        // any listeners.
                        MessagingCenter.Send("SyncRefresh", "RefreshShoppingList");
                    }
                    else
                    {
                        Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("RecipeIngredientsAddToListFailedText"));
                    }
                }
            }
            catch (Exception exception)
            {
                ErrorHelper.ReportError(exception);
                // Hides the parent's action toast on an exception, before the finally block asks
                // it to show a toast.
                ParentVM.IsActionToastVisible = false;
            }
            finally
            {
                // Runs on every path past the click guard: it hides the busy indicator, releases
                // the guard and pops the popup. It then reports success only if the last call
                // succeeded and no call failed, with the combined item count.
                await ShowOrHideBusyIndicator(false);
                ClickRegulator.ClickDone();
                await PopupNavigation.Instance.PopAsync();
                ParentVM.ShowToast(result && !errorTriggered, selectedShoppingList?.Id.ToString(), toUpdateVal + toAddVal);
            }
        }

        /// <summary>
        /// Opens the list chooser popup on top of this one, passing this view model to it.
        /// </summary>
        private async void ChangeShoppingListCommandMethod()
        {
            if (ClickRegulator.SetClicked())
            {
                return;
            }
            try
            {
                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this));
            }
            catch (Exception exception)
            {
                ErrorHelper.ReportError(exception);
            }
            finally
            {
                ClickRegulator.ClickDone();
            }
        }

        private string ctaButtonText;
        public string CTAButtonText
        {
            get => ctaButtonText;
            set
            {
                SetProperty(ref ctaButtonText, value);
            }
        }

        /// <summary>
        /// Fetches the member's shopping lists and a map of list id to modified time from the
        /// cache, then selects the list whose id has the latest time; e.g. 10:00 for id A and 12:00
        /// for id B selects B.
        /// </summary>
        private async Task LoadLatestModifiedShoppingListAsync()
        {
            // Also covers DependencyService returning no implementation, leaving the selection
            // unset.
            if (sslCachingService == null) return;

            List<ShoppingList> shoppingLists;

            shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());

            // With no lists, or with lists but no dates, the current selection is kept.
            if (shoppingLists?.Count > 0)
            {
                var modifiedDates = await sslCachingService.GetAsync<Dictionary<string, DateTime>>("ListModifiedDates", 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                if (modifiedDates?.Count > 0)
                {
                    var id = modifiedDates.OrderByDescending(x => x.Value).FirstOrDefault().Key;
                    // Ids are compared as strings; if the newest id matches no list, the selection
                    // becomes null.
                    SelectedShoppingList = shoppingLists.FirstOrDefault(x => x.Id.ToString().Equals(id));
                    SelectedShoppingListName = selectedShoppingList?.Name;
                }
            }
        }

        /// <summary>
        /// Sets the list and copies its name into the separate name property, which becomes null
        /// for a null list.
        /// </summary>
        public void UpdateSelectedShoppingList(ShoppingList shoppingList)
        {
            SelectedShoppingList = shoppingList;
            SelectedShoppingListName = selectedShoppingList?.Name;
        }

        /// <summary>
        /// Pairs with SubscribeMessagingCentres, since the subscription is keyed to this instance.
        /// </summary>
        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<string>(this, "RefreshSelectedShoppingList");
        }

        public void SubscribeMessagingCentres()
        {
            // Reloads the newest-modified list when a "RefreshSelectedShoppingList" string message
            // arrives; UpdateSelectedShoppingList then reassigns that same list, raising change
            // notifications again.
            MessagingCenter.Subscribe<string>(this, "RefreshSelectedShoppingList", async (sender) =>
            {
                await LoadLatestModifiedShoppingListAsync();
                UpdateSelectedShoppingList(selectedShoppingList);
            });
        }
    }
}
