/*
 * A product returned by product search and deserialized with Newtonsoft.Json, plus read-only
 * helpers computed from it. Images maps a view label to a list of image entries. For each view, a
 * list property looks up the label, and string properties return the URL of the first entry with
 * SpecId 6 or SpecId 1, or an empty string when none match. Name builds a display title from the
 * descriptive fields. ItemType defaults to "Product" and goes through the base class's
 * SetProperty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SELLEZO.Helpers;
using System.Linq;

namespace SELLEZO.Models.SmartShoppingList.ProductSearch
{
  public class ProductResult : ObservableObject
  {
    [JsonIgnore]
    private string itemType = "Product";
    public long ProductWDCode { get; set; }
    public string TagLine1 { get; set; }
    public string TagLine2 { get; set; }
    public string POSDesc { get; set; }
    public string ProductDesc { get; set; }
    public double PrimaryUPC { get; set; }
    public double RetailSize { get; set; }
    public string RetailUOM { get; set; }
    public string CatDesc { get; set; }
    public string SubcatDesc { get; set; }
    public string EnrichedDescription { get; set; }

    public string SyndProductName { get; set; }
    public string SyndProductDetails { get; set; }
    public string SyndLongItemDescription { get; set; }
    public string SyndExtendedSize { get; set; }
    public string SyndIngredients { get; set; }
    public string SyndWarnings { get; set; }

    public bool? HasCoupons { get; set; }
    public string Aisle { get; set; }
    public string AisleSide { get; set; }
    /// <summary>
    /// JsonProperty maps the underscore-separated JSON names onto these properties; the
    /// non-nullable prices and multiples read as 0 when absent.
    /// </summary>
    [JsonProperty("Price_Type")]
    public int PriceType { get; set; }
    [JsonProperty("Regular_Price")]
    public decimal RegularPrice { get; set; }
    [JsonProperty("Regular_Price_Multiple")]
    public int RegularPriceMultiple { get; set; }
    [JsonProperty("Promo_Price")]
    public decimal PromoPrice { get; set; }
    [JsonProperty("Promo_Price_Per_Unit")]
    public decimal PromoPricePerUnit { get; set; }
    [JsonProperty("Promo_Price_Multiple")]
    public int PromoPriceMultiple { get; set; }
    /// <summary>
    /// Nullable, so a missing end date stays null instead of becoming a default date.
    /// </summary>
    [JsonProperty("Promo_Enddate")]
    public DateTimeOffset? PromoEnddate { get; set; }

    /// <summary>
    /// The lookups below match these keys exactly, character for character; a null dictionary or a
    /// missing key makes the list properties return null.
    /// </summary>
    public Dictionary<string, List<ProductImages>> Images { get; set; }
    //Image Properties
    #region "Images"
    [JsonIgnore]
    public List<ProductImages> NutriFactsLblImgs
    {
      // Each list property in this region returns the stored list itself, or null. JsonIgnore
      // keeps all of these derived members out of serialized output.
      get
      {
        if (this.Images != null && Images.ContainsKey("Nutrition Facts Label Image"))
          return Images["Nutrition Facts Label Image"];
        else
          return null;
      }
    }
    [JsonIgnore]
    public string NutritionalThumbImage
    {
      get
      {
        if (this.NutriFactsLblImgs != null && this.NutriFactsLblImgs.Count > 0)
          return this.NutriFactsLblImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public List<ProductImages> FrntCntrElevImgs
    {
      get
      {
        if (this.Images != null && Images.ContainsKey("Front - Center - Elevated"))
          return Images["Front - Center - Elevated"];
        else
          return null;
      }
    }
    [JsonIgnore]
    public string FrontThumbImage
    {
      get
      {
        // Tries three sources in order and keeps the first URL that is not blank: Front - Center -
        // Elevated, then Planogram Front, then Ecommerce. For example, if the elevated list holds
        // only a SpecId 1 entry, thumbImage stays empty and the SpecId 6 URL from Planogram Front
        // is used.
        string thumbImage = string.Empty;
        if (this.FrntCntrElevImgs != null && this.FrntCntrElevImgs.Count > 0)
          thumbImage = this.FrntCntrElevImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        // IsNullOrWhiteSpace also treats a whitespace-only URL as missing, so that case moves on
        // to the next source.
        if (string.IsNullOrWhiteSpace(thumbImage))
        {
          if (this.PlanogramFrontImages != null && this.PlanogramFrontImages.Count > 0)
            thumbImage = this.PlanogramFrontImages.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        }
        if (string.IsNullOrWhiteSpace(thumbImage))
        {
          if (this.EcommerceImages != null && this.EcommerceImages.Count > 0)
            thumbImage = this.EcommerceImages.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        }
        return thumbImage;
      }
    }
    [JsonIgnore]
    public string FrontImage
    {
      get
      {
        // Same three-source fallback as FrontThumbImage, but it selects SpecId 1 entries.
        string frontImage = string.Empty;
        if (this.FrntCntrElevImgs != null && this.FrntCntrElevImgs.Count > 0)
          frontImage = this.FrntCntrElevImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;

        if (string.IsNullOrWhiteSpace(frontImage))
        {
          if (this.PlanogramFrontImages != null && this.PlanogramFrontImages.Count > 0)
            frontImage = this.PlanogramFrontImages.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
        }
        if (string.IsNullOrWhiteSpace(frontImage))
        {
          if (this.EcommerceImages != null && this.EcommerceImages.Count > 0)
            frontImage = this.EcommerceImages.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
        }
        return frontImage;
      }
    }

    [JsonIgnore]
    public List<ProductImages> FrntLftElevImgs
    {
      get
      {
        if (this.Images != null && Images.ContainsKey("Front - Left - Elevated"))
          return Images["Front - Left - Elevated"];
        else
          return null;
      }
    }
    [JsonIgnore]
    public string LeftThumbImage
    {
      get
      {
        // The left, right and ingredients views have no fallback; when no entry matches, they
        // return an empty string.
        if (this.FrntLftElevImgs != null && this.FrntLftElevImgs.Count > 0)
          return this.FrntLftElevImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public string LeftImage
    {
      get
      {
        if (this.FrntLftElevImgs != null && this.FrntLftElevImgs.Count > 0)
          return this.FrntLftElevImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public List<ProductImages> FrntRghtElevImgs
    {
      get
      {
        // In this key, the separator before "Elevated" is an en dash rather than a hyphen, and the
        // key is matched exactly as written.
        if (this.Images != null && Images.ContainsKey("Front - Right – Elevated"))
          return Images["Front - Right – Elevated"];
        else
          return null;
      }
    }
    [JsonIgnore]
    public string RightThumbImage
    {
      get
      {
        if (this.FrntRghtElevImgs != null && this.FrntRghtElevImgs.Count > 0)
          return this.FrntRghtElevImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public string RightImage
    {
      get
      {
        if (this.FrntRghtElevImgs != null && this.FrntRghtElevImgs.Count > 0)
          return this.FrntRghtElevImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public List<ProductImages> IngredImgs
    {
      get
      {
        if (this.Images != null && Images.ContainsKey("Ingredients Image"))
          return Images["Ingredients Image"];
        else
          return null;
      }
    }
    [JsonIgnore]
    public string IngredientsThumbImage
    {
      get
      {
        if (this.IngredImgs != null && this.IngredImgs.Count > 0)
          return this.IngredImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public string IngredientsImage
    {
      get
      {
        if (this.IngredImgs != null && this.IngredImgs.Count > 0)
          return this.IngredImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
        return string.Empty;
      }
    }
    [JsonIgnore]
    public List<ProductImages> PlanogramFrontImages
    {
      get
      {
        // Planogram Front and Ecommerce are read only as fallback sources by FrontThumbImage and
        // FrontImage.
        if (this.Images != null && Images.ContainsKey("Planogram Front"))
          return Images["Planogram Front"];
        else
          return null;
      }
    }
    [JsonIgnore]
    public List<ProductImages> EcommerceImages
    {
      get
      {
        if (this.Images != null && Images.ContainsKey("Ecommerce"))
          return Images["Ecommerce"];
        else
          return null;
      }
    }
    #endregion "Images"
    [JsonIgnore]
    public string ItemType { get => itemType; set => SetProperty(ref itemType, value); }
    /// <summary>
    /// Name has no JsonIgnore, so Newtonsoft.Json writes it when this object is serialized; it has
    /// no setter, so deserialization skips it.
    /// </summary>
    public string Name
    {
      get
      {
        string name = "";
        try
        {
          // A non-empty EnrichedDescription wins outright and the tag lines are not consulted. A
          // whitespace-only value still wins and trims down to an empty name.
          if (!string.IsNullOrEmpty(this.EnrichedDescription))
          {
            name = this.EnrichedDescription.Trim();
            return name.ToTitleCase();
          }

          // Otherwise the trimmed tag lines are joined with a single space, skipping whichever is
          // empty. For example, TagLine1 " Corn Flakes " and TagLine2 "18 oz" give "Corn Flakes 18
          // oz" before title-casing. When both are empty, the result is "".
          if (!string.IsNullOrEmpty(TagLine1))
            name = TagLine1.Trim();
          if (!string.IsNullOrEmpty(TagLine2))
            name = !string.IsNullOrEmpty(name) ? name + " " + TagLine2.Trim() : TagLine2.Trim();
          return name.ToString().ToTitleCase();
        }
        catch (Exception ex)
        {
          // Any exception is reported through ErrorHelper.ReportError with false as the second
          // argument. The name built so far is then returned without title-casing.
          ErrorHelper.ReportError(ex, false);
          return name;
        }
      }
    }
  }

  /// <summary>
  /// Pairs a subcategory ID and description with its parent CategoryID.
  /// </summary>
  public class Subcategory
  {
    public int SubcategoryID { get; set; }
    public string SubcategoryDesc { get; set; }
    public int CategoryID { get; set; }
  }
}
