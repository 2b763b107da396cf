using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.Recipes;
using SELLEZO.Settings;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SELLEZO.Services
{
    public partial class OffersServices 
    { 

        public partial class RecipeServices
        {

        }
    }
  
   } 
