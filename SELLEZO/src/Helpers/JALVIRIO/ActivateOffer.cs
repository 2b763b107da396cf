/*
 * Defines the JSON request body for activating offers, using data contract attributes so a
 * serializer such as DataContractJsonSerializer writes the member names given here.
 * ActivateOfferRequest carries the envelope fields and nests one ActivateOffers, which in turn
 * nests one ContextAttributes. Every member sets EmitDefaultValue to false, so any property left
 * null is left out of the output instead of being written as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace SELLEZO.Helpers.JALVIRIO
{   
    #region Request and Response
    
     [DataContract]
    public  class ActivateOfferRequest
    {
        public ActivateOfferRequest()
        {            
        }
        [DataMember(Name = "transactionID", EmitDefaultValue = false)]
        public string TransactionID
        {
            get;
            set;
        }  
        [DataMember(Name = "emailAddress", EmitDefaultValue = false)]
        public string EmailAddress
        {
            get;
            set;
        } 
        [DataMember(Name = "appCode", EmitDefaultValue = false)]
        public string AppCode
        {
            get;
            set;
        }
        [DataMember(Name = "appVer", EmitDefaultValue = false)]
        public string AppVer
        {
            get;
            set;
        } 
        /// <summary>
        /// The JSON key is activeOfferRequest, not the property name. Renaming the property
        /// therefore changes nothing in the output, while changing Name does.
        /// </summary>
        [DataMember(Name = "activeOfferRequest", EmitDefaultValue = false)]
        public ActivateOffers ActivateOffer
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Offer activation payload: key strings, user identifiers, the offers both as one string in
    /// OffersString and as a list in Offers, and a nested context.
    /// </summary>
    [DataContract]
    public class ActivateOffers
    {
        public ActivateOffers()
        {
            
        }
        [DataMember(Name = "partnerKey", EmitDefaultValue = false)]
        public string PartnerKey
        {
            get; set;
        }
        [DataMember(Name = "publicKey", EmitDefaultValue = false)]
        public string PublicKey
        {
            get; set;
        }
        [DataMember(Name = "privateKey", EmitDefaultValue = false)]
        public string PrivateKey
        {
            get; set;
        }
        [DataMember(Name = "sharedSecret", EmitDefaultValue = false)]
        public string SharedSecret
        {
            get; set;
        }
        [DataMember(Name = "userCode", EmitDefaultValue = false)]
        public string UserCode
        {
            get; set;
        }
        [DataMember(Name = "crcNumber", EmitDefaultValue = false)]
        public string CRCNumber
        {
            get; set;
        }
        [DataMember(Name = "offersString", EmitDefaultValue = false)]
        public string OffersString
        {
            get; set;
        }
        /// <summary>
        /// Unlike its neighbours, this key starts with a capital letter and is written as
        /// ActivateDate. The value is a plain string, so the date format is up to the caller.
        /// </summary>
        [DataMember(Name = "ActivateDate", EmitDefaultValue = false)]
        public string ActivateDate
        {
            get; set;
        }
        [DataMember(Name = "accessToken", EmitDefaultValue = false)]
        public string AccessToken
        {
            get; set;
        }
        [DataMember(Name = "appId", EmitDefaultValue = false)]
        public string AppID
        {
            get; set;
        }
        /// <summary>
        /// A null list is omitted, but an empty list is still written as an empty array, because
        /// only default values are skipped.
        /// </summary>
        [DataMember(Name = "offers", EmitDefaultValue = false)]
        public List<string> Offers
        {
            get; set;
        }
        [DataMember(Name = "contextAttributes", EmitDefaultValue = false)]
        public ContextAttributes ContextAttributes
        {
            get; set;
        }
    }
 
    /// <summary>
    /// Request context sent with the activation; every field is a string except the UPC list.
    /// </summary>
    [DataContract]
    public class ContextAttributes
    {
        public ContextAttributes()
        {

        }
        [DataMember(Name = "channel", EmitDefaultValue = false)]
        public string Channel
        {
            get; set;
        }
        [DataMember(Name = "timeZone", EmitDefaultValue = false)]
        public string TimeZone
        {
            get; set;
        }
        [DataMember(Name = "transactionId", EmitDefaultValue = false)]
        public string TransactionID
        {
            get; set;
        }
        /// <summary>
        /// The property ZipCpde maps to the key zipcode.
        /// </summary>
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public string ZipCpde
        {
            get; set;
        }
        [DataMember(Name = "location", EmitDefaultValue = false)]
        public string Location
        {
            get; set;
        }
        [DataMember(Name = "deviceId", EmitDefaultValue = false)]
        public string DeviceID
        {
            get; set;
        }
        [DataMember(Name = "pageContext", EmitDefaultValue = false)]
        public string PageContext
        {
            get; set;
        } 
        [DataMember(Name = "offerIdType", EmitDefaultValue = false)]
        public string OfferIDType
        {
            get; set;
        } 
        /// <summary>
        /// Visible is a string, not a bool, so the caller chooses its text form.
        /// </summary>
        [DataMember(Name = "visible", EmitDefaultValue = false)]
        public string Visible
        {
            get; set;
        }
        [DataMember(Name = "productUPC", EmitDefaultValue = false)]
        public List<string> ProductUPC
        {
            get; set;
        }
    }
    #endregion
}
