/*
 * Nested models for an app-start response. RootObject wraps InitAppResult, which holds a guid and
 * an Environment of settings: offer categories, maintenance window text, record and delay values,
 * and feed deal types as key/display pairs.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.Initializers
{
  public class InitApp
  {
    public class FeedDealType
    {
      public string key { get; set; }
      public string displayValue { get; set; }
    }

    /// <summary>
    /// Inside InitApp, the name Environment refers to this nested class, not to System.Environment.
    /// </summary>
    public class Environment
    {
      public List<string> offerCategories { get; set; }
      /// <summary>
      /// Numeric-looking settings are stored as strings and must be parsed before use.
      /// </summary>
      public string storeLocatorMaxRadius { get; set; }
      public string maintenanceWindowStart { get; set; }
      public string maintenanceWindowEnd { get; set; }
      public string maintenanceMessage { get; set; }
      public string numOfRecords { get; set; }
      public string couponsDelay { get; set; }
      public List<FeedDealType> feedDealTypes { get; set; }
    }

    public class InitAppResult
    {
      public string guid { get; set; }
      public Environment environment { get; set; }
    }

    public class RootObject
    {
      public InitAppResult initAppResult { get; set; }
    }
  }
}
