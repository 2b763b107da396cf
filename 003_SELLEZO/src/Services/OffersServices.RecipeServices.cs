using System;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using Xamarin.Forms;
using SELLEZO.Models.Recipes;
using SELLEZO.Exceptions;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class RecipeServices
        {

        }
    }
}
