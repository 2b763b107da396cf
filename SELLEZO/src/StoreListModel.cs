/*
 * Defines plain data classes for store details: weekly Timing entries, a postal Address with
 * coordinates, a Location with a Geo shape, Pharmacy contact data and MediaLink social links.
 * Fields typed object hold a value of any shape, with no structure fixed here.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO
{
    /// <summary>
    /// Timing model and the store list model
    /// </summary>
    public class Timing
    {
        public string Day { get; set; }
        public string StoreOpenTime { get; set; }
        public string StoreCloseTime { get; set; }
    }

    /// <summary>
    /// Address,  Geo (Coordinates, Location), Pharmacy and lastly media links.
    /// </summary>
    #region "Address"
    public class Address
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }//String
        public string County { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Latitude and Longitude are non-nullable doubles, so an unset value reads as 0.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
    #endregion

    #region "Geo (de-Serialized)"
    public class Coordinates
    {
        /// <summary>
        /// Coordinates keep both the raw Values list and named Longitude and Latitude, and nothing
        /// here keeps them in step.
        /// </summary>
        public List<double> Values { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
    }

    public class Geo
    {
        public Coordinates Coordinates { get; set; }
        public int Type { get; set; }
        public object BoundingBox { get; set; }
        public object CoordinateReferenceSystem { get; set; }
        public object ExtraMembers { get; set; }
    }

    public class Location
    {
        public int LocationTypeCode { get; set; }
        public string LocationTypeDescription { get; set; }
        public Geo Geo { get; set; }
        /// <summary>
        /// Location has its own Latitude and Longitude besides those inside Geo.Coordinates.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
    #endregion

    #region Pharmacy
    public class Pharmacy
    {
        public object PharmacyHours { get; set; }
        public string PharmacyPhone { get; set; }
    }
    #endregion

    #region MediaLink
    public class MediaLink
    {
        public string Twitter { get; set; }
        public string Facebook { get; set; }
        public object Pinterest { get; set; }
        public string Web { get; set; }
    }
    #endregion

}
