/*
 * Models for two kinds of response: a transaction history and a reward balance. In the history
 * response, transactions carry rewards, rewards carry offers, and offers carry a sponsor, product
 * and offer requirements, and more rewards. The balance response holds a reward balance and
 * per-participant rewards with their expiring amounts. Both responses share the Error list and a
 * display message. The only logic is in Reward.earned, which rewrites its stored text to a whole
 * number each time it is read. RewardsBalance declares a second, separately typed set of balance
 * classes under its own nested names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELLEZO.Models.Excentus
{
  /// <summary>
  /// Has only an empty constructor and no state; the models below are top-level classes and are not
  /// nested inside it.
  /// </summary>
  public class Excentus
  {
    public Excentus()
    {
    }
  }
  public class TransactionHistoryResponse
  {
    /// <summary>
    /// Throughout this file, EmitDefaultValue = false tells a serializer that reads DataMember to
    /// skip a member holding its type's default value. Here that means moreRecordsAvailable =
    /// false, totalCount = 0 and any null list or string are left out of the output.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public string responseCode { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public bool moreRecordsAvailable { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public decimal totalCount { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<Transaction> transactions { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<Error> errors { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string displayErrorMessage { get; set; }
  }

  public class Transaction
  {
    /// <summary>
    /// Transaction's members carry no DataMember attributes, and its date and time values stay as
    /// unparsed strings.
    /// </summary>
    public decimal referenceId { get; set; }
    public string transactionDateTime { get; set; }
    public string postDateTime { get; set; }
    public string retailerName { get; set; }
    public string siteName { get; set; }
    public decimal transactionAmount { get; set; }
    public string cardNumber { get; set; }
    public string transactionType { get; set; }
    public string sourceType { get; set; }
    /// <summary>
    /// Typed as List&lt;Reward&gt;, not the Rewards class declared just below.
    /// </summary>
    public List<Reward> rewards { get; set; }
    public string retailerId { get; set; }
    public string siteId { get; set; }
  }
  /// <summary>
  /// A separate type from Reward, holding type and amount as plain strings.
  /// </summary>
  public class Rewards
  {
    public string type { get; set; }
    public string amount { get; set; }
  }
  public class Reward
  {
    /// <summary>
    /// Keeps whatever text was last assigned, until the earned getter overwrites it.
    /// </summary>
    private string _earned = null;

    [DataMember(EmitDefaultValue = false)]
    public string rewardId { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public decimal value { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string type { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string issuanceType { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string redemptionType { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string redeemed { get; set; }
    /// <summary>
    /// earned has no DataMember attribute, so EmitDefaultValue does not apply to it.
    /// </summary>
    public string earned
    {
      get
      {
        decimal decimalEarned;
        // decimal.TryParse uses the current culture; null, empty or non-numeric text fails and
        // goes to the else branch.
        if (decimal.TryParse(this._earned, out decimalEarned))
        {
          // Convert.ToInt32 rounds to the nearest integer and sends halves to the even neighbour:
          // "12.7" becomes "13", "2.5" becomes "2" and "3.5" becomes "4". Values outside the Int32
          // range throw OverflowException here. The result overwrites _earned, so a later read
          // parses "13" again and returns it unchanged.
          this._earned = Convert.ToInt32(decimalEarned).ToString();
        }
        else
        {
          // Unparsable text is thrown away on the first read, so earned stays null until a new
          // value is set.
          this._earned = null;
        }
        return this._earned;
      }
      set
      {
        // Stores the raw text; normalization happens only when the getter runs.
        this._earned = value;
      }
    }
    [DataMember(EmitDefaultValue = false)]
    public string expirationDate { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<Offer> offers { get; set; }
  }

  public class Offer
  {
    [DataMember(EmitDefaultValue = false)]
    public string offerId { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string offerDescription { get; set; }
    /// <summary>
    /// offerDescription and offerDesc are two independent properties.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public string offerDesc { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string offerType { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string rewardType { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string rewardUnit { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string rewardAmount { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string prodDesc { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string prodCode { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<OfferRequirement> offerRequirements { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<ProductRequirement> productRequirements { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public Sponsor sponsor { get; set; }
    /// <summary>
    /// Reward.offers and Offer.rewards let rewards and offers nest inside each other to any depth.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public List<Reward> rewards { get; set; }
  }

  public class Sponsor
  {
    [DataMember(EmitDefaultValue = false)]
    public string sponsorId { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string name { get; set; }
  }

  public class ProductRequirement
  {
    [DataMember(EmitDefaultValue = false)]
    public Product product { get; set; }
  }

  public class Product
  {
    [DataMember(EmitDefaultValue = false)]
    public string code { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string type { get; set; }
    /// <summary>
    /// unit and unitQualified are non-nullable decimals, so a value of zero is omitted under
    /// EmitDefaultValue = false.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public decimal unit { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string unitType { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public decimal unitQualified { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string dept { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string groupCode { get; set; }
  }

  public class OfferRequirement
  {
    [DataMember(EmitDefaultValue = false)]
    public string criteria { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string value { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string valueType { get; set; }
  }

  /// <summary>
  /// participantRewards appears both here and inside rewardBalance; the two are independent lists.
  /// </summary>
  public class BalancesResponse
  {
    [DataMember(EmitDefaultValue = false)]
    public string responseCode { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public RewardBalance rewardBalance { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<ParticipantReward> participantRewards { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public List<Error> errors { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string displayErrorMessage { get; set; }
  }

  public class RewardBalance
  {
    public string rewardType { get; set; }
    /// <summary>
    /// Nullable decimals let a missing amount stay distinct from zero; lifeTimeSavings, by
    /// contrast, is kept as text.
    /// </summary>
    public decimal? totalRewards { get; set; }
    public decimal? redeemableRewards { get; set; }
    public decimal? rewardExpirationAmount { get; set; }
    public string rewardExpirationDate { get; set; }
    public decimal? unRedeemableRewards { get; set; }
    public string lifeTimeSavings { get; set; }
    public List<ParticipantReward> participantRewards { get; set; }
  }
  public class ParticipantReward
  {
    public string participantId { get; set; }
    public string participantName { get; set; }
    public decimal? rewardAmount { get; set; }
    public string rewardType { get; set; }
    public List<ExpiringReward> expiringRewards { get; set; }
  }
  /// <summary>
  /// Holds several alternative code and message fields (code and errorCode; errorMessage, desc and
  /// message), and no code here prefers one over another.
  /// </summary>
  public class Error
  {
    [DataMember(EmitDefaultValue = false)]
    public string code { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string errorCode { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string errorMessage { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string desc { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string message { get; set; }
  }
  public class ExpiringReward
  {
    [DataMember(EmitDefaultValue = false)]
    public decimal? expirationAmount { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string expirationDate { get; set; }
  }
  /// <summary>
  /// Inside RewardsBalance, the names ExpiringReward and ParticipantReward resolve to the nested
  /// types declared here, not to the top-level classes with the same names.
  /// </summary>
  public class RewardsBalance
  {
    public class ExpiringReward
    {
      /// <summary>
      /// Typed as object, so whatever the deserializer produces is stored without conversion.
      /// </summary>
      public object rewardExpirationAmount { get; set; }
      public object rewardExpirationDate { get; set; }
    }

    public class ParticipantReward
    {
      public string participantId { get; set; }
      public string participantName { get; set; }
      /// <summary>
      /// A non-nullable double, unlike the decimal? in the top-level ParticipantReward, so a
      /// missing amount reads as 0.
      /// </summary>
      public double rewardAmount { get; set; }
      public List<ExpiringReward> expiringRewards { get; set; }
    }

    public class BalanceDetail
    {
      public string rewardType { get; set; }
      public List<ParticipantReward> participantRewards { get; set; }
    }

    /// <summary>
    /// Entry point of this group: a responseCode and a list of BalanceDetail entries, each holding
    /// a rewardType and its participants.
    /// </summary>
    public class RootObject
    {
      public string responseCode { get; set; }
      public List<BalanceDetail> balanceDetails { get; set; }
    }
  }
}
