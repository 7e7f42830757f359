/*
 * Handles in-app purchases for iOS, Google Play, Amazon, Samsung, Metro and web builds. It builds
 * each platform's product identifier strings, loads the product catalog from the native store and
 * from a server price string kept in the profile, and turns store callbacks into shared static
 * events. Start builds the identifier lists, then Update calls LoadProducts on every frame while
 * the catalog is empty. A success event reaches purchaseSuccessful, which credits the profile
 * through DoPurchases at once; on the plain Google Play build the receipt then goes to the server,
 * whose handler either takes the purchase back or consumes it through a one-at-a-time consume
 * queue. State is static and shared: the catalog, comma-joined identifier lists checked by
 * substring search, a cached payment flag and in-progress flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Plugins.Analytics;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Utils.Price;
using Assets.Scripts.Utils.Purchases;
using Assets.Scripts.Utils.StoreKit;
using Assets.Scripts.Utils.StoreKit.Promocode;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.World.Logic.RealisticMovement;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Com.Google.Android.Vending.Expansion.Downloader;
using Irrelevant.Assets.Scripts.Utils;
using Newtonsoft.Json.Linq;
using Plugins.GameCenter.Web;
using UnityEngine;
using Irrelevant.Assets.Scripts.Extensions.Comparers;

/** responsible for managing the process associated with purchasing iTunes StoreKitManager products */
public class StoreKitManager : UnityBehaviour, IStoreKitCallbacks
{
    #region Fields

    #region Static Fields

    /// <summary>
    /// Shared catalog read by the purchase, revert and price code. productsReceived fills it on iOS
    /// and ParseAndSetStoreKitProducts fills it elsewhere. While it is empty, Update keeps calling
    /// LoadProducts.
    /// </summary>
    public static List<StoreKitProduct> StoreKitProducts = new List<StoreKitProduct>();
    /// <summary>
    /// InitializeVipStatusIdentifiers replaces this list and sets only ProductId and
    /// ProductIdentifier on each entry. DoPurchases looks VIP purchases up here, not in
    /// StoreKitProducts.
    /// </summary>
    public static List<StoreKitProduct> VipStatusProducts = new List<StoreKitProduct>();
    /// <summary>
    /// Splits the fields of one server price entry. It also splits and trims the comma-joined
    /// identifier lists.
    /// </summary>
    private const char PriceDataDelimiter = ',';
    /// <summary>
    /// Separates the entries of the server price string, so "a,b,c,d,e|f,g,h,i,j" holds two entries
    /// of five fields each.
    /// </summary>
    private const char PricesDelimiter = '|';
    /// <summary>
    /// The success, cancel and failure handlers set this back to false; nothing in this class sets
    /// it to true.
    /// </summary>
    public static bool IsPurchaseInProcess = false;

    /// <summary>
    /// Comma-joined identifier lists. Membership is tested with string.Contains, so a lookup is a
    /// substring search over the whole list, not an exact match against one entry.
    /// </summary>
    private static string buyGoldIdentifiers;
    private static string buySilverIdentifiers;
    private static string helicopterIdentifiers;
    private static string vipStatusIdentifiers;
    /// <summary>
    /// Tri-state cache for CanMakePayments. While it is null the getter evaluates again on each
    /// read. CleareCanMakePayments resets it, and the Google billing callbacks overwrite it.
    /// </summary>
    private static bool? canMakePayments = null;
    /// <summary>
    /// Gold list, a comma, then the silver list. InitializProductsIdentifiers builds it at Start
    /// and ParseAndSetStoreKitProducts rebuilds it from the parsed catalog.
    /// </summary>
    private static string getMoneyProductIdentifiers;

    /// <summary>
    /// Assigned only in productsReceived, when a received product carries unlockContentIdentifier.
    /// The price string and UnlockContentProfile read it only while
    /// IsUnlockContentPurchaseAvailable is true.
    /// </summary>
    private static StoreKitProduct unlockContentProduct;
    /// <summary>
    /// Starting value only. InitializProductsIdentifiers overwrites it at Start, and
    /// GetIdentifiersForAndroid and GetIdentifiersForIOs overwrite it again when asked for
    /// UnlockAllContent.
    /// </summary>
    private static string unlockContentIdentifier = "com.lorrobexdefault.unlockcontent";
    /// <summary>
    /// Set to true only on iOS, after the server's bonus and amount data has been merged into the
    /// store products.
    /// </summary>
    public static bool isSyncWithServersProducts = false;

    /// <summary>
    /// Last money pack index used by GetIdentifiers. Indexes 2 to 7 give six packs per currency,
    /// the same range GetIdentifiersForIOs maps the One to Six positions onto.
    /// </summary>
    private const int PurchasesCount = 7;
    private static StoreKitProduct newPilotNameProduct;

    /// <summary>
    /// True while a Google consume call is pending. onEndValidationPurchaseHandler consumes
    /// directly only when this is false and the queue is empty; otherwise it appends to the queue.
    /// </summary>
    public static bool consumingInProgress;
    /// <summary>
    /// One-shot switch for the inventory callbacks. When it is set, the next inventory result
    /// starts a purchase or reports a failure, then clears it.
    /// </summary>
    public static bool purchaseQuery = false;
    /// <summary>
    /// Google purchases waiting to be consumed. Both consume callbacks resend whatever is left in
    /// one batch; only the success callback removes the finished SKU.
    /// </summary>
    private static readonly List<GooglePurchase> consumeQueue = new List<GooglePurchase>();
    #endregion

    #region Regular Fields

    private readonly ActionTimer loadProductsTimer = new ActionTimer(30);

    /// <summary>
    /// Helicopter products in a fixed order, built by InitializeHelicopterIdentifiers.
    /// GetProductsListFromServer uses it to recognise helicopter ids, so it must exist before any
    /// server price string is parsed.
    /// </summary>
    private static List<Product> helicopterProducts;
    private static readonly int skusPerQuery = 15;
    /// <summary>
    /// Compared with StoreKitProducts.Count in the inventory callback. The queue is consumed there
    /// only when the two are equal; it starts at 0 and nothing in this class assigns it again.
    /// </summary>
    private static int alreadyQuerySkus = 0;

    #endregion

    #endregion

    #region Events

    /** received product list event */
    public static event ProductListReceivedEventHandler ProductListReceived;

    /** failed to receive product list event */
    public static event StoreKitErrorEventHandler ProductListRequestFailed;

    /** purchase cancelled event */
    public static event StoreKitErrorEventHandler PurchaseCancelled;

    /** failed to purchase item event */
    public static event StoreKitErrorEventHandler PurchaseFailed;

    /** purchase item success event */
    public static event ProductPurchasedEventHandler PurchaseSuccessful;

    /** failed to validate receipt event */
    public static event StoreKitErrorEventHandler ReceiptValidationFailed;

    /** validate receipt raw response event */
    public static event StoreKitStringEventHandler ReceiptValidationRawResponseReceived;

    /** validate receipt success event */
    public static event ValidateReceiptSuccessfulEventHandler ReceiptValidationSuccessful;

    /** faield to restore transactions event */
    public static event StoreKitErrorEventHandler RestoreTransactionsFailed;

    /** finished restoring transactions event */
    public static event StoreKitEmptyEventHandler RestoreTransactionsFinished;

    #endregion

    #region Properties

    /** determine if user's device supports tranactions */
    public static bool CanMakePayments
    {
        get
        {
            // On the plain Google Play build, any file in the receipt directory makes the getter
            // return false before the cache is looked at. This check runs on every read, even
            // after the cache holds true.
            if (Version.Device == UnityUtils.Device.Android)
            {
                string fullDir = NetworkManager.GetRecieptDirectoryFullPath();
                var files = DirectoryWrapper.GetFiles(fullDir);
                if (files.Length > 0)
                {
                    return false;
                }
            }

            // The value is worked out only while the cache is null. Once a branch below stores
            // true or false, later reads return it directly.
            if (canMakePayments == null)
            {
                // Every build where Version.IsAndroid is false, iOS included, takes the native
                // StoreKit binding's answer and caches it.
                if (!Version.IsAndroid)
                {
                    canMakePayments = StoreKitBinding.CanMakePayments();
                }
                else
                {
                    // Amazon, Samsung and China builds cache a value on the first read. The inner
                    // device test decides between caching true and caching the APK validation
                    // result.
                    if (Version.Device == UnityUtils.Device.Amazon_Market ||
                        Version.Device == UnityUtils.Device.SamsungAndroid ||
                        Version.IsChinaBuild)
                    {
                        if (Version.Device == UnityUtils.Device.metroStore)
                        {
                            canMakePayments = true;
                        }
                        else
                        {
                            canMakePayments = ValidationManager.IsValidApk;
                        }
                    }
                    else
                    {
                        // Other Android builds return false here on their first pass. A valid APK
                        // leaves the cache null, so IABAndroidManager_billingSupportedEvent can
                        // set it later. An invalid APK caches false, so the localized
                        // pirated-version notice is added only on that first read.
                        if (ValidationManager.IsValidApk)
                        {
                            Debug.Log("was CanMakePayments");
                        }
                        else
                        {
                            canMakePayments = false;
                            AlertHelper.AddNotification(LocalizationKey.YouAreUsingPiratedVersion.ToLocalizedString());
                        }
                        return false;
                    }
                }
            }
            return (bool) canMakePayments;
        }
    }

    /** determine if user's device supports the purchase of the unlock all content upgrade */
    public static bool IsUnlockContentPurchaseAvailable
    {
        get
        {
            return false; // bug 3814 task 397423169 remove unlockcontent;
        }
    }

    /** returns string of formatted price */
    public static string UnlockContentPurchasePriceString
    {
        get
        {
            // IsUnlockContentPurchaseAvailable returns false, so this yields string.Empty. The
            // other branch would put the price, a space and the currency symbol, for example "0.99
            // $".
            return IsUnlockContentPurchaseAvailable
                ? unlockContentProduct.Price + " " + unlockContentProduct.CurrencySymbol
                : string.Empty;
        }
    }
    #endregion

    #region Methods
    #region Static Methods
    public static StoreKitProduct NewPilotNameProduct
    {
        get
        {
            // Built on first read and then cached. Only ProductId and ProductIdentifier are set,
            // and the identifier is taken for the platform detected at that moment.
            if (newPilotNameProduct == null)
            {
                newPilotNameProduct = new StoreKitProduct();
                PlatformType platformType = GetPlatformType();
                newPilotNameProduct.ProductId = Convert.ToInt32(Product.NewPilotName);
                newPilotNameProduct.ProductIdentifier = GetIdentifiersByProductId(newPilotNameProduct.ProductId, platformType);
            }
            return newPilotNameProduct;
        }
    }

    public static string MoneyProductIdentifiers
    {
        get { return getMoneyProductIdentifiers; }
    }

    public static string HelicopterIdentifiers
    {
        get { return helicopterIdentifiers; }
    }

    /// <summary>
    /// Used by the web order callbacks to accept a returned product name through a substring
    /// search. The four groups are joined with commas, so an empty group leaves two commas side by
    /// side.
    /// </summary>
    public static string ProductIdentifiers
    {
        get { return string.Format("{0},{1},{2},{3}", getMoneyProductIdentifiers, helicopterIdentifiers, NewPilotNameProduct.ProductIdentifier, vipStatusIdentifiers); }
    }

    /// <summary>
    /// Forces the next CanMakePayments read to evaluate again, the receipt check and the
    /// store-specific branches included.
    /// </summary>
    public static void CleareCanMakePayments()
    {
        canMakePayments = null;
    }


    /// <summary>
    /// Both platform entry points forward to DoCheckPurchases, swapping the arguments into
    /// receipt-first order.
    /// </summary>
    public static void CheckPurchasesForIOs(String productIdentifier, String receipt)
    {
        DoCheckPurchases(receipt, productIdentifier);
    }

    public static void CheckPurchasesForAndroid(String productIdentifier, String receipt)
    {
        DoCheckPurchases(receipt, productIdentifier);
    }

    /// <summary>
    /// The server reply goes to onEndValidationPurchaseHandler. That handler either reverses the
    /// credit DoPurchases already gave or consumes the purchase on Google Play.
    /// </summary>
    public static void DoCheckPurchases(String receipt, String productIdentifier)
    {
        NetworkManager.CheckPurchases(receipt, onEndValidationPurchaseHandler, true, string.Empty, productIdentifier);
    }

    /** Execute purchase logic of products */
    public static void DoPurchases(string productIdentifier)
    {
        // Rank label for analytics; a pilot of rank 5 gives "lvl5".
        string rank = "lvl" + ((int) Profile.Pilot.Rank).ToString();
        // Returns the last catalog entry with this identifier, or a new StoreKitProduct when none
        // matches. In that case the price and currency below come from the new object's defaults.
        StoreKitProduct purchaseedProduct = GetPurchasedProduct(productIdentifier);
	    // Rounded to the nearest integer for the analytics events, so a price of 4.99 is logged as
	    // 5.
	    int priceForAnalytic = Mathf.RoundToInt(purchaseedProduct.Price);
	    // The combined money list is tested first and the two inner tests then pick the currency.
	    // Gold passes true to LogMoney and silver leaves that argument at its default.
	    if (getMoneyProductIdentifiers.Contains(productIdentifier))
	    {
            if (buyGoldIdentifiers.Contains(productIdentifier))
            {
                Analytics.LogEvent("Billing", "billing_finish_gold", rank, priceForAnalytic);
                Profile.Pilot.Gold += purchaseedProduct.MoneyWithBonus;
                NetworkManager.LogMoney(Enums.MoneyHistoryType.RealPurchased, productIdentifier, purchaseedProduct.MoneyWithBonus, true);
            }
            else if (buySilverIdentifiers.Contains(productIdentifier))
            {
                Analytics.LogEvent("Billing", "billing_finish_silver", rank, priceForAnalytic);
                Profile.Pilot.Money += purchaseedProduct.MoneyWithBonus;
                NetworkManager.LogMoney(Enums.MoneyHistoryType.RealPurchased, productIdentifier, purchaseedProduct.MoneyWithBonus);
            }
	    }
        else if (productIdentifier == unlockContentIdentifier)
	    {
            Analytics.LogEvent("Billing", "billing_finish_unlockContent", rank, priceForAnalytic);
            GuiMenuProfile.OnUnlockContentPaid();
	    }
        else if (HelicopterIdentifiers.Contains(productIdentifier))
        {
            // A helicopter must also be present in the catalog. Without a match nothing is
            // granted, but the profile is still saved and the analytics events still fire.
            var helicopterProduct = StoreKitProducts.Find(p => p.ProductIdentifier == productIdentifier);
            if (helicopterProduct != null)
            {
                var helicopterModelType = GetHelicopterModelTypeByProductId(helicopterProduct);
                // An owned helicopter is not granted twice. A pre-purchase model is bought but not
                // marked as bought in the store, and its skin is left unchanged.
                if (!ProfileHelicopterHelper.HasHelicopter(helicopterModelType))
                {
                    bool isPrePurchase = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).IsPrePurchase;
                    ProfileHelicopterHelper.BuyHelicopter(helicopterModelType, false);
                    if (!isPrePurchase)
                    {
                        Profile.Pilot.Helicopter.IsBoughtInStore = true;
                        Profile.Pilot.Helicopter.SelectedSkin = Skin.DefaultStore;
                    }
                }
            }
        }
        else if (vipStatusIdentifiers.Contains(productIdentifier))
        {
            // VIP products are looked up in VipStatusProducts; an unknown id or a null status
            // instance grants nothing.
            var vipStatusProduct = VipStatusProducts.Find(product => product.ProductIdentifier == productIdentifier);
            if (vipStatusProduct != null)
            {
                VipStatusBase vipStatus = VipStatusBase.GetInstance(vipStatusProduct.ProductId.To(Product.Vip3Days));
                if (vipStatus != null)
                {
                    // Remaining VIP time carries over. With 100000 seconds left on the current
                    // status, the new one gets its own SecondsLeft plus 100000.
                    vipStatus.SecondsLeft += Profile.Pilot.HasVipStatus ? Profile.Pilot.VipStatus.SecondsLeft : 0;
                    Profile.Pilot.VipStatus = vipStatus;
                    // The silver bonus and gold bonus are added and logged. The boost is then
                    // granted for BoostDays * 24 hours, so 3 boost days give 72 hours.
                    Profile.Pilot.Money += vipStatus.SilverBonus;
                    Profile.Pilot.Gold += vipStatus.GoldBonus;
                    NetworkManager.LogMoney(Enums.MoneyHistoryType.RealPurchased, vipStatusProduct.ProductIdentifier, vipStatus.SilverBonus, false, comment:string.Format("VIP{0} Gold={1} Silver={2}", vipStatus.Days, vipStatus.GoldBonus, vipStatus.SilverBonus));
                    UpgradeBonusHelper.GetUpgradeBonus(vipStatus.BoostBonus, vipStatus.BoostDays * 24);
                    NetworkManager.LogMoney(Enums.MoneyHistoryType.Bonus, string.Format("{0}Boost_{1}days", vipStatus.BoostBonus, vipStatus.BoostDays), 0, false, comment: string.Format("VIP{0} Bonus", vipStatus.Days));
                }
            }
        }

        // Runs after every branch, also when the identifier matched none of them. The profile is
        // flushed to PlayerPrefs and then stored.
        Profile.SynchronizeWithPlayerPrefsImmediately();
        PlayerProfileHelper.StoreProfile(false);

        Analytics.LogEvent("Billing", "billing_action_finished", productIdentifier, priceForAnalytic);
	    // "$" and "HDK" both map to USD; "HDK" is the symbol GetProductsListFromServer gives every
	    // non-web server product. Any other symbol goes through AppsFlyer's own lookup.
	    switch (purchaseedProduct.CurrencySymbol)
	    {
	        case "$":
                AppsFlyer.setCurrencyCode("USD");
                break;
	        case "HDK":
                AppsFlyer.setCurrencyCode("USD");
                break;
	        default:
                AppsFlyer.setCurrencyCode(AppsFlyer.getCurrencyCode(purchaseedProduct.CurrencySymbol));
                break;
	    }
        AppsFlyer.trackEvent(productIdentifier, purchaseedProduct.Price.ToString());
    }

    /** returns the money with bonus of the product with a specific product identifier */
    public static int GetPurchasedProductMoney(string productIdentifier)
    {
        // The last matching entry wins. An identifier missing from the catalog returns 0, so
        // DoDecreasePurchases then subtracts nothing.
        int money = 0;
        foreach (StoreKitProduct product in StoreKitProducts)
        {
            if (product.ProductIdentifier.Equals(productIdentifier))
            {
                Logger.Log(product.MoneyWithBonus);
                Logger.Log(product.BonusValue + "%");
                money = product.MoneyWithBonus;
            }
        }

        return money;
    }

    /** for find a StoreKitProduct instance given a specific product identifier */
    public static StoreKitProduct GetPurchasedProduct(string productIdentifier)
    {
        // Never returns null. A miss yields a new default product, so callers read its Price and
        // CurrencySymbol without a check.
        var newProduct = new StoreKitProduct();
        foreach (StoreKitProduct product in StoreKitProducts)
        {
            if (product.ProductIdentifier.Equals(productIdentifier))
            {
                newProduct = product;
            }
        }

        return newProduct;
    }

    /** Activates purchase all content upgrade */
    public static void UnlockContentProfile()
    {
        // IsUnlockContentPurchaseAvailable returns false, so no unlock purchase is started from
        // here.
        if (IsUnlockContentPurchaseAvailable)
        {
            unlockContentProduct.Purchase();
        }
    }

    /// <summary>
    /// Handles the server's verdict on a receipt sent by DoCheckPurchases. The credit from
    /// DoPurchases has already been applied by this point.
    /// </summary>
    public static void onEndValidationPurchaseHandler(WwwRequest sender, string result)
    {
        Logger.Log("onEndValidationPurchaseHandler=" + result);

        var purchaseResult = new VerificationPurchaseResult();
        try
        {
            // A parse failure throws into the catch below, which only logs. Neither the revert nor
            // the consume then happens for this receipt.
            purchaseResult = NetworkManager.CheckValidationPurchaseResponse(result);
            if(purchaseResult.Status == PurchaseStatus.InvalidPurchase)
            {
                // An invalid purchase takes the money back through DoDecreasePurchases and shows
                // the localized notice.
                DoDecreasePurchases(purchaseResult.ProductId);
                AlertHelper.AddNotification(LocalizationKey.InvalidPurchase.ToLocalizedString());
            }
            else
            {

                // Only the plain Google Play build consumes after a valid check; on other devices
                // a valid result needs no further step here.
                if (Version.Device == UnityUtils.Device.Android)
                {
                    // A direct consume starts only when nothing is pending. Otherwise a
                    // GooglePurchase holding just the productId is queued, and
                    // IABAndroidManager_consumeSucceededEvent sends it later.
                    if (consumeQueue.Count == 0 && !consumingInProgress)
                    {
                        consumingInProgress = true;
                        GoogleIAB.consumeProduct(purchaseResult.ProductId);
                    }
                    else
                        consumeQueue.Add(new GooglePurchase(new Dictionary<string, object> { { "productId", purchaseResult.ProductId } }));
                }
            }
        }
        catch
        {
            Logger.Log("Verification Server Error");
        }
        finally
        {
            // Runs whether the response was valid, invalid or threw, so the adjourned-purchase
            // check follows every server reply.
            NetworkManager.CheckAdjournedPurchases();
        }
    }

    #endregion

    #region Event Handlers

    /** This method is called from native code, when the application recieves memory warning, it becomes in the background or will beterminate */

    #pragma warning disable 168
    public void MemoryWarning(string error)
    {
        // Frees memory held by the common game object, then writes the profile to PlayerPrefs
        // straight away.
        Logger.Log("MemoryWarning");
        CommonGameObject.Instance.FreeMemory();
        Profile.SynchronizeWithPlayerPrefsImmediately();
    }
    #pragma warning restore 168
    /// <summary>
    /// A numeric result, such as "12345", is posted with the order id to the server and answered in
    /// OnEndRequestOrderDataHandlerVK. The text "canceled" raises a cancel; any other text becomes
    /// the failure message.
    /// </summary>
    public void OrderCallbackVK(string result)
    {
        long purchaseId = 0L;
        if (long.TryParse(result, out purchaseId))
        {
            WebRequestManager.AddWebRequest("http://photon.example/VKCreditsCallback.aspx", result, 60, OnEndRequestOrderDataHandlerVK, true);
        }
        else
        {
            if (result.Equals("canceled"))
            {
                productPurchaseCancelled(string.Empty);
            }
            else
            {
                productPurchaseFailed(result);
            }
        }
    }

    public void OrderCallback(string result)
    {

    }

    /** This method is called, actually if the user cancelled a transaction */
    public void productPurchaseCancelled(string error)
    {
        // Each relay raises its event only when it has subscribers. ListenToEvents adds the
        // internal handlers at Start, so these events normally have at least one.
        if (PurchaseCancelled != null)
        {
            PurchaseCancelled(error);
        }
    }

    /** This method is called, actually when an error is occured while trying to process a transaction */
    public void productPurchaseFailed(string error)
    {
        if (PurchaseFailed != null)
        {
            PurchaseFailed(error);
        }
    }

    /** This method is called, when order successfully processed */
    public void productPurchased(string returnValue)
    {
        // Expects "identifier|||receipt|||quantity". Empty pieces are dropped, so "id||||||1" with
        // an empty receipt gives two parts and is reported as a parse failure.
        string[] stringSeparators = new[] {"|||"};
        string[] components = returnValue.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

        if (components.Length != 3)
        {
            if (PurchaseFailed != null)
            {
                PurchaseFailed("Could not parse receipt information: " + returnValue);
            }
        }
        else
        {
            string productIdentifier = components[0];
            string receipt = components[1];
            // Int32.Parse throws a FormatException on a non-numeric quantity, and nothing in this
            // method catches it.
            int quantity = Int32.Parse(components[2]);

            //This is probably the best place to save the parsed receipt to the player preferences as a verified purchase until your can verify it on the server.
            //This is also the best time to unlock content for the player if you are not using receipt validation on the server. 

            if (StoreKitBinding.IsDeviceJailbroken() && !StoreKitProduct.IsApplicationPausedAfterProductPurchasing)
            {
                // Reached when the device reports a jailbreak and the app has not been paused
                // since OnApplicationPause last set the flag. The purchase is then reported as
                // failed, not passed on.
                if (PurchaseFailed != null)
                {
                    PurchaseFailed("IAP Cracker detected!");
                }
            }
            else
            {
                if (PurchaseSuccessful != null) // native code produce purchaseSuccessful event twice Bug:1709
                {
                    // The parsed quantity is passed through here; the other places that raise this
                    // event pass 1.
                    PurchaseSuccessful(productIdentifier, receipt, quantity);
                }
            }
        }
    }

    public void productsReceived(string productString)
    {
        // Product records are separated by four pipes, and StoreKitProduct.ProductFromString
        // parses each record.
        var stringSeparators = new[] { "||||" };
        string[] storeKitProducts = productString.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
        // The list is cleared and rebuilt under a lock on itself, so the catalog holds only what
        // this callback received.
        lock (StoreKitProducts)
        {
            StoreKitProducts.Clear();
            foreach (string product in storeKitProducts)
            {
                StoreKitProduct storeKitProduct = StoreKitProduct.ProductFromString(product);
                // The type comes from which identifier list contains the id. Products in none of
                // them, VIP ones included, keep their default Type.
                if (buyGoldIdentifiers.Contains(storeKitProduct.ProductIdentifier))
                {
                    storeKitProduct.Type = PurchaseType.Gold;
                }
                else if (buySilverIdentifiers.Contains(storeKitProduct.ProductIdentifier))
                {
                    storeKitProduct.Type = PurchaseType.Silver;
                }
                else if (helicopterIdentifiers.Contains(storeKitProduct.ProductIdentifier))
                {
                    storeKitProduct.Type = PurchaseType.Helicopter;
                }
                else if (storeKitProduct.ProductIdentifier == unlockContentIdentifier)
                {
                    storeKitProduct.Type = PurchaseType.Other;
                    // Remembered so the unlock price string and UnlockContentProfile can refer to
                    // it.
                    unlockContentProduct = storeKitProduct;
                }

                StoreKitProducts.Add(storeKitProduct);
            }
        }

        // With a non-empty catalog, LoadProducts on iOS now takes its merge branch and applies the
        // server's bonus and amount data.
        if (StoreKitProducts.Count > 0)
        {
            LoadProducts();
        }

        if (ProductListReceived != null)
        {
            // Subscribers receive the shared list itself, already merged with server data when a
            // price string was present.
            ProductListReceived(StoreKitProducts);
        }
    }

    public void productsRequestDidFail(string error)
    {
        if (ProductListRequestFailed != null)
        {
            ProductListRequestFailed(error);
        }
    }

    public void restoreCompletedTransactionsFailed(string error)
    {
        if (RestoreTransactionsFailed != null)
        {
            RestoreTransactionsFailed(error);
        }
    }

    // Fired after the restoration process has finished successfully //
    // This does not mean the restoration was successful, nor does it mean that any restoration actually took place. //
    // This just means the restore process completed without any errors. //
    public void restoreCompletedTransactionsFinished(string empty)
    {
        if (RestoreTransactionsFinished != null)
        {
            RestoreTransactionsFinished();
        }
    }

    public void validateReceiptFailed(string error)
    {
        if (ReceiptValidationFailed != null)
        {
            ReceiptValidationFailed(error);
        }
    }

    // Important: An iTunes connection must be active to verify your receipt! Only use this option if you are not using a server solution. //
    // Always remember to check the receipt with your own server before unlocking content if possible! Client-side only receipt validation is NOT SECURE.  //
    public void validateReceiptFinished(string statusCode)
    {
        // A status code of "0" counts as success; any other code is forwarded as the failure text.
        if (statusCode == (0).ToString())
        {
            if (ReceiptValidationSuccessful != null)
            {
                ReceiptValidationSuccessful();
            }
        }
        else
        {
            if (ReceiptValidationFailed != null)
            {
                ReceiptValidationFailed(statusCode);
            }
        }
    }

    public void validateReceiptRawResponse(string response)
    {
        if (ReceiptValidationRawResponseReceived != null)
        {
            ReceiptValidationRawResponseReceived(response);
        }
    }

    #endregion

    #region Native Code Calls

    protected override void Awake()
    {
        // The object takes its type's name so native code that sends messages to an object by name
        // can reach these callbacks. On mobile it survives scene loads; elsewhere it is
        // deactivated.
        gameObject.name = GetType().ToString();
        if (Version.IsMobileOs)
        {
            DontDestroyOnLoad(this);
        }
        else
        {
            gameObject.active = false;
        }
    }

    protected void OnApplicationPause()
    {
        // Any pause sets the flag that lets productPurchased accept a purchase on a jailbroken
        // device.
        StoreKitProduct.IsApplicationPausedAfterProductPurchasing = true;
    }

    protected void OnApplicationQuit()
    {
        // Unsubscribes the store and internal handlers added by ListenToEvents.
        RemoveEventHandlers();
    }

    protected override void Start()
    {
        // Identifier lists are built before the handlers are hooked up. Unity runs Start before
        // the first Update, so LoadProducts never parses prices without these lists.
        InitializeIdentifiers();
        ListenToEvents();
    }

    protected override void Update()
    {
        // Polls every frame while the internet is reachable and the catalog is empty. On iOS this
        // repeats the native product request until productsReceived fills the list. With no price
        // string in the profile, LoadProducts does nothing.
        if (NetworkManager.IsInternetAvailable)
        {
            if (StoreKitProducts.Count == 0)
            {
                LoadProducts();
                Logger.Log("StoreKitProducts C " + StoreKitProducts.Count);
                // With the products known, the receipts kept from an earlier run are checked.
                if (StoreKitProducts.Count > 0)
                    NetworkManager.CheckAdjournedPurchases();
            }
        }
    }
    #endregion
    #region Static Methods
    /// <summary>
    /// Samsung failure relay, subscribed only on Samsung builds.
    /// </summary>
    private static void AndroinSamsungPurchaseFailed()
    {
        Logger.Log("AndroinSamsungPurchaseFailed");
        if (PurchaseFailed != null)
        {
            PurchaseFailed("Samsung purchase failed");
        }
    }

    /// <summary>
    /// Samsung success relay. It passes no receipt and a quantity of 1, so purchaseSuccessful
    /// credits the pack without a server check.
    /// </summary>
    private static void AndroinSamsungPurchaseSuccessful(string id)
    {
        Logger.Log("AndroinSamsungPurchaseSuccessful:" + id);
        if (PurchaseSuccessful != null)
        {
            //native iOS code sends receipt
            //Android/iOS code can't pass many parameters in a string
            PurchaseSuccessful(id, string.Empty, 1);
        }
    }

    /// <summary>
    /// Reverses a money or unlock purchase after a failed server check; other identifiers only
    /// cause the profile to be saved. A silver pack whose MoneyWithBonus is 12000 lowers Money by
    /// 12000 and logs -12000.
    /// </summary>
    public static void DoDecreasePurchases(string productIdentifier)
    {
        if (getMoneyProductIdentifiers.Contains(productIdentifier))
        {
            int money = GetPurchasedProductMoney(productIdentifier);
            StoreKitBinding.LogEvent(string.Format("Decrease{0}", money));
            StoreKitBinding.LogEvent(string.Format("DecreaseAnyMoney"));
            if (buyGoldIdentifiers.Contains(productIdentifier))
            {
                StoreKitBinding.LogEvent(string.Format("DecreaseGold"));
                Profile.Pilot.Gold -= money;
                NetworkManager.LogMoney(Enums.MoneyHistoryType.RealPurchased, productIdentifier, -money, true, comment: "Decrease purchase");
            }
            else if (buySilverIdentifiers.Contains(productIdentifier))
            {
                StoreKitBinding.LogEvent(string.Format("DecreaseSilver"));
                Profile.Pilot.Money -= money;
                NetworkManager.LogMoney(Enums.MoneyHistoryType.RealPurchased, productIdentifier, -money, comment: "Decrease purchases");
            }
        }
        else if (productIdentifier == unlockContentIdentifier)
        {
            StoreKitBinding.LogEvent(string.Format("OnUnlockContentFailed"));
            if (GuiMenuMain.IsBuyingUnlock)
                GuiMenuProfile.OnUnlockContentFailed();
        }
        Profile.SynchronizeWithPlayerPrefsImmediately();
        PlayerProfileHelper.StoreProfile(false);
    }

    /// <summary>
    /// Builds the comma-joined identifiers of six money packs, indexes 2 to 7, for one currency.
    /// Every build but web uses a bundle-prefixed form.
    /// </summary>
    private static string GetIdentifiers(PurchaseType purchaseType)
    {
        var productIdentifier = new StringBuilder();
        for (int index = 2; // first pack cost is 0 
            index <= PurchasesCount; 
            index++) 
        {
            string identifer;
            if (Version.IsWeb)
            {
                if (Version.IsWebVK)
                {
                    identifer = string.Format("{0}{1}buy", purchaseType.ToString().ToLower(), index);
                }
                else
                    identifer = string.Format("http://server.example/Game/opengraph/{0}{1}.html{2}", purchaseType.ToString().ToLower(), index, index != 7 ? "," : string.Empty);
            }
            else
            {
                // Gold puts its name before the index and silver after it, so index 3 gold ends
                // "gold3buy," and index 7 silver ends "7silverbuy" with no trailing comma.
                identifer = string.Format("com.chaosarenagame{0}.{1}{2}{3}buy{4}", Options.GameVersionTypeByBundle.ToString().ToLower(),
                                          purchaseType == PurchaseType.Gold ? purchaseType.ToString().ToLower() : string.Empty, index,
                                          purchaseType == PurchaseType.Silver ? purchaseType.ToString().ToLower() : string.Empty,
                                          index != 7 ? "," : string.Empty);
            }

            productIdentifier.Append(identifer);
        }

        return productIdentifier.ToString();
    }

    /// <summary>
    /// Dispatches on platform; web chooses between the VK and plain web tables.
    /// PlatformType.Undefined matches no case and yields string.Empty.
    /// </summary>
    private static string GetIdentifiersByProductId(int productId, PlatformType platformType)
    {
        var productIdentifier = string.Empty;
        switch (platformType)
        {
            case PlatformType.Android:
                productIdentifier = GetIdentifiersForAndroid(productId);
                break;
            case PlatformType.SumsungAndroid:
                productIdentifier = GetIdentifiersForSamsungAndroid(productId);
                break;
            case PlatformType.Web:
                productIdentifier = Version.IsWebVK
                    ? GetIdentifiersForWebVK(productId)
                    : GetIdentifiersForWeb(productId);
                break;
            case PlatformType.KindleAndroid:
                productIdentifier = GetIdentifiersForKindleAndroid(productId);
                break;
            case PlatformType.IOs:
                productIdentifier = GetIdentifiersForIOs(productId);
                break;
            case PlatformType.Metro:
                productIdentifier = GetIdentifiersForMetro(productId);
                break;
        }
        return productIdentifier;
    }

    /// <summary>
    /// Metro purchase result: on success the message is used as the product identifier with
    /// quantity 1, and on failure it is raised as a cancel.
    /// </summary>
    public static void purchaseMetroStatus( bool success , string message)
    {
        Debug.Log("metro purchase="+success);
        Debug.Log(message);
        if (success)
        {
            PurchaseSuccessful(message, string.Empty, 1);
        }
        else
        {
            PurchaseCancelled(message);
        }

    }
    /// <summary>
    /// Metro names are short forms such as "gold1buy". Products not listed, UnlockAllContent among
    /// them, yield string.Empty.
    /// </summary>
    private static string GetIdentifiersForMetro(int productId)
    {
        string productIdentifier = string.Empty;
        var product = (Product)productId;
        switch (product)
        {
            case Product.OneGoldPosition:
                productIdentifier = "gold1buy";
                break;
            case Product.TwoGoldPosition:
                productIdentifier = "gold2buy";
                break;
            case Product.ThreeGoldPosition:
                productIdentifier = "gold3buy";
                break;
            case Product.FourGoldPosition:
                productIdentifier = "gold4buy";
                break;
            case Product.FiveGoldPosition:
                productIdentifier = "gold5buy";
                break;
            case Product.SixGoldPosition:
                productIdentifier = "gold6buy";
                break;
            case Product.OneSilverPosition:
                productIdentifier = "silver1buy";
                break;
            case Product.TwoSilverPosition:
                productIdentifier = "silver2buy";
                break;
            case Product.ThreeSilverPosition:
                productIdentifier = "silver3buy";
                break;
            case Product.FourSilverPosition:
                productIdentifier = "silver4buy";
                break;
            case Product.FiveSilverPosition:
                productIdentifier = "silver5buy";
                break;
            case Product.SixSilverPosition:
                productIdentifier = "silver6buy";
                break;
            case Product.NewPilotName:
                productIdentifier = "newpilotname";
                break;
            case Product.HelicopterKa85:
                productIdentifier = "ka85";
                break;
            case Product.HelicopterAt99:
                productIdentifier = "at99";
                break;
            case Product.HelicopterX2:
                productIdentifier = "x2";
                break;
            case Product.HelicopterKa58:
                productIdentifier = "ka58";
                break;
            case Product.HelicopterRah66:
                productIdentifier = "rah66";
                break;
            case Product.HelicopterUh60:
                productIdentifier = "uh60";
                break;
            case Product.HelicopterMi28:
                productIdentifier = "mi28";
                break;
            case Product.HelicopterAh64:
                productIdentifier = "ah64";
                break;
            case Product.HelicopterKa52:
                productIdentifier = "ka52";
                break;
            case Product.HelicopterKa50:
                productIdentifier = "ka50";
                break;
            case Product.HelicopterPah2:
                productIdentifier = "pah2";
                break;
            case Product.HelicopterAh1W:
                productIdentifier = "ah1w";
                break;
            case Product.HelicopterZ10:
                productIdentifier = "wz10";
                break;
            case Product.Vip3Days:
                productIdentifier = "vip3";
                break;
            case Product.Vip14Days:
                productIdentifier = "vip14";
                break;
            case Product.Vip30Days:
                productIdentifier = "vip30";
                break;
            case Product.Vip365Days:
                productIdentifier = "vip365";
                break;
        }
        return productIdentifier;
    }

    /// <summary>
    /// Fixed Google Play identifiers. Asking for UnlockAllContent also overwrites
    /// unlockContentIdentifier as a side effect; unlisted products yield string.Empty.
    /// </summary>
    private static string GetIdentifiersForAndroid(int productId)
    {
        string productIdentifier = string.Empty;
        var product = (Product) productId;
        switch (product)
        {
            case Product.OneGoldPosition:
                productIdentifier = "com.lorrobexdefault.gold1buy_unmng";
                break;
            case Product.TwoGoldPosition:
                productIdentifier = "com.lorrobexdefault.gold2buy_unmng";
                break;
            case Product.ThreeGoldPosition:
                productIdentifier = "com.lorrobexdefault.gold3buy_unmng";
                break;
            case Product.FourGoldPosition:
                productIdentifier = "com.lorrobexdefault.gold4buy_unmng";
                break;
            case Product.FiveGoldPosition:
                productIdentifier = "com.lorrobexdefault.gold5buy_unmng";
                break;
            case Product.SixGoldPosition:
                productIdentifier = "com.lorrobexdefault.gold6buy_unmng";
                break;
            case Product.OneSilverPosition:
                productIdentifier = "com.lorrobexdefault.silver1buy_unmng";
                break;
            case Product.TwoSilverPosition:
                productIdentifier = "com.lorrobexdefault.silver2buy_unmng";
                break;
            case Product.ThreeSilverPosition:
                productIdentifier = "com.lorrobexdefault.silver3buy_unmng";
                break;
            case Product.FourSilverPosition:
                productIdentifier = "com.lorrobexdefault.silver4buy_unmng";
                break;
            case Product.FiveSilverPosition:
                productIdentifier = "com.lorrobexdefault.silver5buy_unmng";
                break;
            case Product.SixSilverPosition:
                productIdentifier = "com.lorrobexdefault.silver6buy_unmng";
                break;
            case Product.UnlockAllContent:
                productIdentifier = "com.lorrobexdefault.unlockcontent";
                unlockContentIdentifier = productIdentifier;
                break;
            case Product.NewPilotName:
                productIdentifier = "com.lorrobexdefault.buynewpilotname";
                break;
            case Product.HelicopterKa85:
                productIdentifier = "com.lorrobexdefault.buyka85";
                break;
            case Product.HelicopterAt99:
                productIdentifier = "com.lorrobexdefault.buyat99";
                break;
            case Product.HelicopterX2:
                productIdentifier = "com.lorrobexdefault.buyx2";
                break;
            case Product.HelicopterKa58:
                productIdentifier = "com.lorrobexdefault.buyka58";
                break;
            case Product.HelicopterRah66:
                productIdentifier = "com.lorrobexdefault.buyrah66";
                break;
            case Product.HelicopterUh60:
                productIdentifier = "com.lorrobexdefault.buyuh60";
                break;
            case Product.HelicopterMi28:
                productIdentifier = "com.lorrobexdefault.buymi28";
                break;
            case Product.HelicopterAh64:
                productIdentifier = "com.lorrobexdefault.buyah64";
                break;
            case Product.HelicopterKa52:
                productIdentifier = "com.lorrobexdefault.buyka52";
                break;
            case Product.HelicopterKa50:
                productIdentifier = "com.lorrobexdefault.buyka50";
                break;
            case Product.HelicopterPah2:
                productIdentifier = "com.lorrobexdefault.buypah2";
                break;
            case Product.HelicopterAh1W:
                productIdentifier = "com.lorrobexdefault.buyah1w";
                break;
            case Product.HelicopterZ10:
                productIdentifier = "com.lorrobexdefault.wz101";
                break;
            case Product.Vip3Days:
                productIdentifier = "com.lorrobexdefault.vip31";
                break;
            case Product.Vip14Days:
                productIdentifier = "com.lorrobexdefault.vip141";
                break;
            case Product.Vip30Days:
                productIdentifier = "com.lorrobexdefault.vip301";
                break;
            case Product.Vip365Days:
                productIdentifier = "com.lorrobexdefault.vip3651";
                break;
        }
        return productIdentifier;
    }

    /// <summary>
    /// Money positions only set an index and currency, then fall through to the shared format at
    /// the end. Every other listed product returns its own string directly.
    /// </summary>
    private static string GetIdentifiersForIOs(int productId)
    {
        string productIdentifier;
        var purchaseType = PurchaseType.Gold;
        int index = 2; // first pack cost is 0 
        var product = (Product)productId;
        string gameType = String.Format("com.chaosarenagame{0}.", Options.GameVersionTypeByBundle.ToString().ToLower());
        switch (product)
        {
            case Product.OneGoldPosition:
                index = 2;
                purchaseType = PurchaseType.Gold;
                break;
            case Product.TwoGoldPosition:
                index = 3;
                purchaseType = PurchaseType.Gold;
                break;
            case Product.ThreeGoldPosition:
                index = 4;
                purchaseType = PurchaseType.Gold;
                break;
            case Product.FourGoldPosition:
                index = 5;
                purchaseType = PurchaseType.Gold;
                break;
            case Product.FiveGoldPosition:
                index = 6;
                purchaseType = PurchaseType.Gold;
                break;
            case Product.SixGoldPosition:
                index = 7;
                purchaseType = PurchaseType.Gold;
                break;
            case Product.OneSilverPosition:
                index = 2;
                purchaseType = PurchaseType.Silver;
                break;
            case Product.TwoSilverPosition:
                index = 3;
                purchaseType = PurchaseType.Silver;
                break;
            case Product.ThreeSilverPosition:
                index = 4;
                purchaseType = PurchaseType.Silver;
                break;
            case Product.FourSilverPosition:
                index = 5;
                purchaseType = PurchaseType.Silver;
                break;
            case Product.FiveSilverPosition:
                index = 6;
                purchaseType = PurchaseType.Silver;
                break;
            case Product.SixSilverPosition:
                index = 7;
                purchaseType = PurchaseType.Silver;
                break;
            // Asking for UnlockAllContent also overwrites unlockContentIdentifier with this
            // bundle-based id.
            case Product.UnlockAllContent:
                productIdentifier = String.Format("com.lorrobex{0}.unlockcontent", Options.GameVersionTypeByBundle.ToString().ToLower());
                unlockContentIdentifier = productIdentifier;
                return productIdentifier;
            case Product.NewPilotName:
                return String.Format("{0}{1}", gameType, "buynewpilotname");
            case Product.HelicopterKa85:
                return String.Format("{0}{1}", gameType, "ka85");
            case Product.HelicopterAt99:
                return String.Format("{0}{1}", gameType, "at99");
            case Product.HelicopterX2:
                return String.Format("{0}{1}", gameType, "x2");
            case Product.HelicopterKa58:
                return String.Format("{0}{1}", gameType, "ka58");
            case Product.HelicopterRah66:
                return String.Format("{0}{1}", gameType, "rah66");
            case Product.HelicopterUh60:
                return String.Format("{0}{1}", gameType, "uh60");
            case Product.HelicopterMi28:
                return String.Format("{0}{1}", gameType, "mi28");
            case Product.HelicopterAh64:
                return String.Format("{0}{1}", gameType, "ah64");
            case Product.HelicopterKa52:
                return String.Format("{0}{1}", gameType, "ka52");
            case Product.HelicopterKa50:
                return String.Format("{0}{1}", gameType, "ka50");
            case Product.HelicopterPah2:
                return String.Format("{0}{1}", gameType, "pah2");
            case Product.HelicopterAh1W:
                return String.Format("{0}{1}", gameType, "ah1w");
            case Product.HelicopterZ10:
                return String.Format("{0}{1}", gameType, "buywz10");
            case Product.Vip3Days:
                return String.Format("{0}{1}", gameType, "vip3");
            case Product.Vip14Days:
                return String.Format("{0}{1}", gameType, "vip14");
            case Product.Vip30Days:
                return String.Format("{0}{1}", gameType, "vip30");
            case Product.Vip365Days:
                return String.Format("{0}{1}", gameType, "vip365");
        }
        // ThreeSilverPosition gives index 4 and Silver, so the id ends "4silverbuy". This matches
        // GetIdentifiers without the comma, so both lists name the same packs. An unlisted product
        // keeps the defaults and gets the index 2 gold id.
        productIdentifier = string.Format("com.chaosarenagame{0}.{1}{2}{3}buy", Options.GameVersionTypeByBundle.ToString().ToLower(),
              purchaseType == PurchaseType.Gold ? purchaseType.ToString().ToLower() : string.Empty, index,
              purchaseType == PurchaseType.Silver ? purchaseType.ToString().ToLower() : string.Empty);
        return productIdentifier;
    }

    /// <summary>
    /// Every Amazon identifier is built from one fixed sub-domain; products not listed yield
    /// string.Empty.
    /// </summary>
    private static string GetIdentifiersForKindleAndroid(int productId)
    {
        string productIdentifier = string.Empty;
        var product = (Product) productId;
        var subDomain = "chaosTregular";
        switch (product)
        {
            case Product.OneGoldPosition:
                productIdentifier = string.Format("com.{0}.gold1buy_unmng", subDomain);
                break;
            case Product.TwoGoldPosition:
                productIdentifier = string.Format("com.{0}.gold2buy_unmng", subDomain);
                break;
            case Product.ThreeGoldPosition:
                productIdentifier = string.Format("com.{0}.gold3buy_unmng", subDomain);
                break;
            case Product.FourGoldPosition:
                productIdentifier = string.Format("com.{0}.gold4buy_unmng", subDomain);
                break;
            case Product.FiveGoldPosition:
                productIdentifier = string.Format("com.{0}.gold5buy_unmng", subDomain);
                break;
            case Product.SixGoldPosition:
                productIdentifier = string.Format("com.{0}.gold6buy_unmng", subDomain);
                break;
            case Product.OneSilverPosition:
                productIdentifier = string.Format("com.{0}.silver1buy_unmng", subDomain);
                break;
            case Product.TwoSilverPosition:
                productIdentifier = string.Format("com.{0}.silver2buy_unmng", subDomain);
                break;
            case Product.ThreeSilverPosition:
                productIdentifier = string.Format("com.{0}.silver3buy_unmng", subDomain);
                break;
            case Product.FourSilverPosition:
                productIdentifier = string.Format("com.{0}.silver4buy_unmng", subDomain);
                break;
            case Product.FiveSilverPosition:
                productIdentifier = string.Format("com.{0}.silver5buy_unmng", subDomain);
                break;
            case Product.SixSilverPosition:
                productIdentifier = string.Format("com.{0}.silver6buy_unmng", subDomain);
                break;
            case Product.UnlockAllContent:
                productIdentifier = string.Format("com.{0}.unlockcontent", subDomain);
                break;
            case Product.NewPilotName:
                productIdentifier = string.Format("com.{0}.buynewpilotname", subDomain);
                break;
            case Product.HelicopterKa85:
                productIdentifier = string.Format("com.{0}.buyka85", subDomain);
                break;
            case Product.HelicopterAt99:
                productIdentifier = string.Format("com.{0}.buyat99", subDomain);
                break;
            case Product.HelicopterX2:
                productIdentifier = string.Format("com.{0}.buyx2", subDomain);
                break;
            case Product.HelicopterKa58:
                productIdentifier = string.Format("com.{0}.buyka58", subDomain);
                break;
            case Product.HelicopterRah66:
                productIdentifier = string.Format("com.{0}.buyrah66", subDomain);
                break;
            case Product.HelicopterUh60:
                productIdentifier = string.Format("com.{0}.buyuh60", subDomain);
                break;
            case Product.HelicopterMi28:
                productIdentifier = string.Format("com.{0}.buymi28", subDomain);
                break;
            case Product.HelicopterAh64:
                productIdentifier = string.Format("com.{0}.buyah64", subDomain);
                break;
            case Product.HelicopterKa52:
                productIdentifier = string.Format("com.{0}.buyka52", subDomain);
                break;
            case Product.HelicopterKa50:
                productIdentifier = string.Format("com.{0}.buyka50", subDomain);
                break;
            case Product.HelicopterPah2:
                productIdentifier = string.Format("com.{0}.buypah2", subDomain);
                break;
            case Product.HelicopterAh1W:
                productIdentifier = string.Format("com.{0}.buyah1w", subDomain);
                break;
            case Product.HelicopterZ10:
                productIdentifier = string.Format("com.{0}.wz10", subDomain);
                break;
            case Product.Vip3Days:
                productIdentifier = string.Format("com.{0}.vip3", subDomain);
                break;
            case Product.Vip14Days:
                productIdentifier = string.Format("com.{0}.vip14", subDomain); 
                break;
            case Product.Vip30Days:
                productIdentifier = string.Format("com.{0}.vip30", subDomain); 
                break;
            case Product.Vip365Days:
                productIdentifier = string.Format("com.{0}.vip365", subDomain); 
                break;
        }
        return productIdentifier;
    }

    /// <summary>
    /// Samsung uses fixed numeric ids and none for VIP. With four empty VIP ids,
    /// InitializeVipStatusIdentifiers never adds a comma, so the VIP list stays string.Empty on
    /// Samsung.
    /// </summary>
    private static string GetIdentifiersForSamsungAndroid(int productId)
    {
        string productIdentifier = string.Empty;
        var product = (Product) productId;
        switch (product)
        {
            case Product.OneGoldPosition:
                productIdentifier = "000001013774";
                break;
            case Product.TwoGoldPosition:
                productIdentifier = "000001013775";
                break;
            case Product.ThreeGoldPosition:
                productIdentifier = "000001013776";
                break;
            case Product.FourGoldPosition:
                productIdentifier = "000001013777";
                break;
            case Product.FiveGoldPosition:
                productIdentifier = "000001013778";
                break;
            case Product.SixGoldPosition:
                productIdentifier = "000001013779";
                break;
            case Product.OneSilverPosition:
                productIdentifier = "000001013780";
                break;
            case Product.TwoSilverPosition:
                productIdentifier = "000001013781";
                break;
            case Product.ThreeSilverPosition:
                productIdentifier = "000001013782";
                break;
            case Product.FourSilverPosition:
                productIdentifier = "000001013783";
                break;
            case Product.FiveSilverPosition:
                productIdentifier = "000001013784";
                break;
            case Product.SixSilverPosition:
                productIdentifier = "000001013785";
                break;
            case Product.NewPilotName:
                productIdentifier = "000001013786";
                break;
            case Product.HelicopterKa85:
                productIdentifier = "000001013798";
                break;
            case Product.HelicopterAt99:
                productIdentifier = "000001013797";
                break;
            case Product.HelicopterX2:
                productIdentifier = "000001013796";
                break;
            case Product.HelicopterKa58:
                productIdentifier = "000001013795";
                break;
            case Product.HelicopterRah66:
                productIdentifier = "000001013794";
                break;
            case Product.HelicopterUh60:
                productIdentifier = "000001013793";
                break;
            case Product.HelicopterMi28:
                productIdentifier = "000001013792";
                break;
            case Product.HelicopterAh64:
                productIdentifier = "000001013791";
                break;
            case Product.HelicopterKa52:
                productIdentifier = "000001013790";
                break;
            case Product.HelicopterKa50:
                productIdentifier = "000001013789";
                break;
            case Product.HelicopterPah2:
                productIdentifier = "000001013788";
                break;
            case Product.HelicopterAh1W:
                productIdentifier = "000001013787";
                break;
            case Product.HelicopterZ10:
                productIdentifier = "000001013787";
                break;
            case Product.Vip3Days:
                productIdentifier = string.Empty;
                break;
            case Product.Vip14Days:
                productIdentifier = string.Empty;
                break;
            case Product.Vip30Days:
                productIdentifier = string.Empty;
                break;
            case Product.Vip365Days:
                productIdentifier = string.Empty;
                break;
        }
        return productIdentifier;
    }

    /// <summary>
    /// VK identifiers are the short names, with no bundle prefix.
    /// </summary>
    private static string GetIdentifiersForWebVK(int productId)
    {
        string productIdentifier = string.Empty;
        var product = (Product) productId;
        switch (product)
        {
            case Product.OneGoldPosition:
                productIdentifier = "gold1buy";
                break;
            case Product.TwoGoldPosition:
                productIdentifier = "gold2buy";
                break;
            case Product.ThreeGoldPosition:
                productIdentifier = "gold3buy";
                break;
            case Product.FourGoldPosition:
                productIdentifier = "gold4buy";
                break;
            case Product.FiveGoldPosition:
                productIdentifier = "gold5buy";
                break;
            case Product.SixGoldPosition:
                productIdentifier = "gold6buy";
                break;
            case Product.OneSilverPosition:
                productIdentifier = "silver1buy";
                break;
            case Product.TwoSilverPosition:
                productIdentifier = "silver2buy";
                break;
            case Product.ThreeSilverPosition:
                productIdentifier = "silver3buy";
                break;
            case Product.FourSilverPosition:
                productIdentifier = "silver4buy";
                break;
            case Product.FiveSilverPosition:
                productIdentifier = "silver5buy";
                break;
            case Product.SixSilverPosition:
                productIdentifier = "silver6buy";
                break;
            case Product.NewPilotName:
                productIdentifier = "newpilotname";
                break;
            case Product.HelicopterKa85:
                productIdentifier = "ka85";
                break;
            case Product.HelicopterAt99:
                productIdentifier = "at99";
                break;
            case Product.HelicopterX2:
                productIdentifier = "x2";
                break;
            case Product.HelicopterKa58:
                productIdentifier = "ka58";
                break;
            case Product.HelicopterRah66:
                productIdentifier = "rah66";
                break;
            case Product.HelicopterUh60:
                productIdentifier = "uh60";
                break;
            case Product.HelicopterMi28:
                productIdentifier = "mi28";
                break;
            case Product.HelicopterAh64:
                productIdentifier = "ah64";
                break;
            case Product.HelicopterKa52:
                productIdentifier = "ka52";
                break;
            case Product.HelicopterKa50:
                productIdentifier = "ka50";
                break;
            case Product.HelicopterPah2:
                productIdentifier = "pah2";
                break;
            case Product.HelicopterAh1W:
                productIdentifier = "ah1w";
                break;
            case Product.HelicopterZ10:
                productIdentifier = "wz10";
                break;
            case Product.Vip3Days:
                productIdentifier = "vip3";
                break;
            case Product.Vip14Days:
                productIdentifier = "vip14";
                break;
            case Product.Vip30Days:
                productIdentifier = "vip30";
                break;
            case Product.Vip365Days:
                productIdentifier = "vip365";
                break;
        }
        return productIdentifier;
    }

    /// <summary>
    /// Plain web builds return string.Empty for every product, so their helicopter, VIP and
    /// new-name identifiers are empty.
    /// </summary>
    private static string GetIdentifiersForWeb(int productId)
    {
        string productIdentifier = string.Empty;
        return productIdentifier;
    }

    /// <summary>
    /// Builds the display title for a money pack. For 1000 gold with a 20 bonus it gives "1,000
    /// Gold + 20% Free bonus = 1,200 Gold". The "0,0" format pads small values, so 5 shows as "05".
    /// </summary>
    private static string GetTitle(int moneyToBuy, int bonus, bool isGold)
    {
        string moneyType = isGold ? PurchaseType.Gold.ToString() : PurchaseType.Silver.ToString();
        string bonusString = string.Empty;
        if (bonus > 0)
        {
            // moneyToBuy * bonus is multiplied as an int before the float division, so 1000 and 20
            // give 20000 / 100f = 200 and a sum of 1200.
            float sum = ((float) moneyToBuy + (float) (moneyToBuy*bonus/100f));
            bonusString = string.Format("+ {0}% Free bonus = {1} {2}", bonus, sum.ToString("0,0"), moneyType);
        }
        string title = string.Format("{0} {1} {2}", moneyToBuy.ToString("0,0"), moneyType, bonusString);
        return title;
    }

    /// <summary>
    /// Maps a helicopter product to its model. Any other product id falls to Md500.
    /// </summary>
    private static HelicopterModelType GetHelicopterModelTypeByProductId(StoreKitProduct product)
    {
        switch ((Product) product.ProductId)
        {
            case Product.HelicopterX2:
                return HelicopterModelType.X2;
            case Product.HelicopterUh60:
                return HelicopterModelType.Uh60;
            case Product.HelicopterRah66:
                return HelicopterModelType.Rah66;
            case Product.HelicopterPah2:
                return HelicopterModelType.Pah2;
            case Product.HelicopterMi28:
                return HelicopterModelType.Mi28;
            case Product.HelicopterKa58:
                return HelicopterModelType.Ka58;
            case Product.HelicopterKa52:
                return HelicopterModelType.Ka52;
            case Product.HelicopterKa50:
                return HelicopterModelType.Ka50;
            case Product.HelicopterAt99:
                return HelicopterModelType.At99;
            case Product.HelicopterAh64:
                return HelicopterModelType.Ah64;
            case Product.HelicopterAh1W:
                return HelicopterModelType.Ah1W;
            case Product.HelicopterKa85:
                return HelicopterModelType.Ka85;
            case Product.HelicopterZ10:
                return HelicopterModelType.Z10;
            default:
                return HelicopterModelType.Md500;
        }
    }

    /// <summary>
    /// Must run after the gold and silver lists are built, because it joins them. It also replaces
    /// unlockContentIdentifier with the bundle-based form.
    /// </summary>
    private static void InitializProductsIdentifiers()
    {
        getMoneyProductIdentifiers = string.Format("{0},{1}", buyGoldIdentifiers, buySilverIdentifiers);
        unlockContentIdentifier = string.Format("com.lorrobex{0}.unlockcontent", Options.GameVersionTypeByBundle.ToString().ToLower());
    }

    private static void InitializeGoldIdentifiers()
    {
        buyGoldIdentifiers = GetIdentifiers(PurchaseType.Gold);
    }

    private static void InitializeSilverIdentifiers()
    {
        buySilverIdentifiers = GetIdentifiers(PurchaseType.Silver);
    }

    private static void InitializeHelicopterIdentifiers()
    {
        // The same list that GetProductsListFromServer checks to recognise helicopter ids in the
        // server price string.
        helicopterProducts = new List<Product>()
        {
            Product.HelicopterX2,
            Product.HelicopterUh60,
            Product.HelicopterRah66,
            Product.HelicopterPah2,
            Product.HelicopterMi28,
            Product.HelicopterKa58,
            Product.HelicopterKa52,
            Product.HelicopterKa50,
            Product.HelicopterAt99,
            Product.HelicopterAh64,
            Product.HelicopterAh1W,
            Product.HelicopterKa85,
            Product.HelicopterZ10
        };
        PlatformType platformType = GetPlatformType();
        foreach (var productId in helicopterProducts)
        {
            // A comma goes in only once the list is non-empty, so ids "a" then "b" give "a,b". The
            // method appends to the existing value, so a second call would repeat the whole list.
            helicopterIdentifiers += string.IsNullOrEmpty(helicopterIdentifiers) ? string.Empty : ",";
            helicopterIdentifiers += GetIdentifiersByProductId((int) productId, platformType);
        }
    }

    private static void InitializeVipStatusIdentifiers()
    {
        // The VIP order is 14, 30, 365 and 3 days. The product list is replaced on each call, but
        // the identifier string is appended to like the helicopter one.
        VipStatusProducts = new List<StoreKitProduct>();
        var vipStatusProducts = new List<Product>() {Product.Vip14Days, Product.Vip30Days, Product.Vip365Days, Product.Vip3Days};
        PlatformType platformType = GetPlatformType();
        foreach (var productId in vipStatusProducts)
        {
            vipStatusIdentifiers += string.IsNullOrEmpty(vipStatusIdentifiers) ? string.Empty : ",";
            var productIdentifier = GetIdentifiersByProductId((int)productId, platformType);
            vipStatusIdentifiers += productIdentifier;
            VipStatusProducts.Add(new StoreKitProduct { ProductId = Parser.To<int>(productId) , ProductIdentifier = productIdentifier});
        }
    }

    /// <summary>
    /// The four internal handlers are subscribed on every platform. Android builds then hook the
    /// store that matches the device, and only the plain Google Play build reads CanMakePayments to
    /// log when payments are blocked.
    /// </summary>
    private static void ListenToEvents()
    {
        PurchaseSuccessful += purchaseSuccessful;
        PurchaseCancelled += purchaseCancelled;
        PurchaseFailed += purchaseFailed;
        ProductListRequestFailed += productListRequestFailed;
        if (Version.IsAndroid)
        {
            if (Version.Device == UnityUtils.Device.Amazon_Market)
            {
                AmazonIAPManager.purchaseFailedEvent += new Action( PurchaseFailedEvent );
                AmazonIAPManager.purchaseSuccessfulEvent += new Action<AmazonReceipt>( PurchaseSuccessfulEvent );
            }
            else if (Version.Device == UnityUtils.Device.SamsungAndroid)
            {
                SamsungIAP.PurchaseSucceededEvent += AndroinSamsungPurchaseSuccessful;
                SamsungIAP.PurchaseFailedEvent += AndroinSamsungPurchaseFailed;
            }
            else
            {
                GoogleIABManager.billingSupportedEvent += IABAndroidManager_billingSupportedEvent;
                GoogleIABManager.billingNotSupportedEvent += IABAndroidManager_billingUnSupportedEvent;
                GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent;
                GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent;
                GoogleIABManager.consumePurchaseSucceededEvent += IABAndroidManager_consumeSucceededEvent;
                GoogleIABManager.consumePurchaseFailedEvent += IABAndroidManager_ConsumeFailedEvent;
                GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += IABAndroidManager_purchaseSignatureVerifiedEvent;
                GoogleIABManager.queryInventorySucceededEvent += GoogleIABManager_queryInventorySucceededEvent;
                GoogleIABManager.queryInventoryFailedEvent += GoogleIABManager_queryInventoryFailedEvent;

                if (!CanMakePayments)
                {
                    Logger.Log("You cannot make a purchase.");
                }
            }
        }
    }

    /// <summary>
    /// Google purchase failures are forwarded with a prefix, so purchaseFailed resets the
    /// in-progress flag.
    /// </summary>
    private static void GoogleIABManager_purchaseFailedEvent(string obj)
    {
       if (PurchaseFailed != null) 
            PurchaseFailed("Android purchase failed: "+ obj);
    }

    /// <summary>
    /// Only logs. The crediting path starts from the awaiting-verification callback, which carries
    /// the signed data.
    /// </summary>
    private static void GoogleIABManager_purchaseSucceededEvent(GooglePurchase obj)
    {
        Debug.Log("purchase succeed:" + obj.productId);
    }

    /// <summary>
    /// Removes the consumed SKU, then sends any remaining queue entries as one batch and marks a
    /// consume as pending again.
    /// </summary>
    private static void IABAndroidManager_consumeSucceededEvent(GooglePurchase obj)
    {
        Debug.Log("Consume succeed:" + obj.orderId);
        Debug.Log("Consume succeed productId:" + obj.productId);
        consumingInProgress = false;
        StoreKitManager.consumeQueue.RemoveSku(obj.productId);
        if (consumeQueue.Count > 0)
        {
            consumingInProgress = true;
            GoogleIAB.consumeProducts(StoreKitManager.consumeQueue.ToSkusArray());
        }
    }

    /// <summary>
    /// A failed consume leaves the queue unchanged and sends the whole queue again whenever it is
    /// not empty.
    /// </summary>
    private static void IABAndroidManager_ConsumeFailedEvent(string obj)
    {
        Debug.Log("Consume failed:" + obj);
        consumingInProgress = false;
        if (consumeQueue.Count > 0)
        {
            consumingInProgress = true;
            GoogleIAB.consumeProducts(StoreKitManager.consumeQueue.ToSkusArray());
        }
    }

    /// <summary>
    /// Parses the purchase JSON and uses the first element of an "orders" array when one is
    /// present. The receipt becomes the Base64 of the UTF-8 JSON, a semicolon, then the second
    /// argument; a missing productId gives an empty identifier.
    /// </summary>
    private static void IABAndroidManager_purchaseSignatureVerifiedEvent(string arg1, string arg2)
    {
        Debug.Log(arg1 + " - " + arg2);
        var jsonObj = JObject.Parse(arg1);
        var jsonArr = jsonObj["orders"] as JArray;
        if (jsonArr != null)
            jsonObj = (JObject) jsonArr[0];
        string productIdentifier = jsonObj["productId"] == null ? string.Empty : jsonObj["productId"].ToString();
        if (PurchaseSuccessful != null)
        {
            PurchaseSuccessful(productIdentifier, Convert.ToBase64String(Encoding.UTF8.GetBytes(arg1)) + ";" + arg2, 1); 
        }
    }

    /// <summary>
    /// Turns off the plugin's own signature checking, caches the APK validation result as the
    /// payment flag, and queries inventory with an empty SKU list so owned purchases are reported.
    /// </summary>
    private static void IABAndroidManager_billingSupportedEvent()
    {
        GoogleIAB.setAutoVerifySignatures(false); 
        canMakePayments = ValidationManager.IsValidApk;
        Logger.Log("billingSupportedEvent: " + canMakePayments);
        GoogleIAB.queryInventory(new string[0]);
    }

    /// <summary>
    /// Caches false, so CanMakePayments returns false until CleareCanMakePayments is called.
    /// </summary>
    private static void IABAndroidManager_billingUnSupportedEvent(string error)
    {
        Debug.Log("billing unsupported=" + error);
        canMakePayments = false;
    }

    /// <summary>
    /// Reports a failure only when a purchase was waiting on this query; a plain inventory refresh
    /// that fails is just logged.
    /// </summary>
    private static void GoogleIABManager_queryInventoryFailedEvent(String error)
    {
        Debug.Log("Query Inventory=" + error);
        if (purchaseQuery)
        {
            purchaseQuery = false;
            StoreKitManager.PurchaseFailed(error);
        }
    }

    /// <summary>
    /// A waiting purchase buys the first returned SKU. Otherwise owned purchases are added to the
    /// consume queue and then consumed, but only while the catalog count equals alreadyQuerySkus.
    /// </summary>
    private static void GoogleIABManager_queryInventorySucceededEvent(List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2)
    {
        if (purchaseQuery)
        {
            purchaseQuery = false;
            GoogleIAB.purchaseProduct(arg2[0].productId);
        }
        else
        {
            foreach (var a in arg1)
            {
                Debug.Log("I have bought: " + a.productId);
                var needAdd = true;
                // Skips purchases already queued by productId, so one product reported twice is
                // queued once.
                foreach (var consumePair in consumeQueue)
                {
                    if (consumePair.productId.Equals(a.productId))
                    {
                        needAdd = false;
                        break;
                    }
                }
                if (needAdd) consumeQueue.Add(a);
            }
            foreach (var b in arg2)
            {
                Debug.Log("I have query: " + b.productId);
            }

            if (consumeQueue.Count > 0 && StoreKitManager.StoreKitProducts.Count == alreadyQuerySkus)
            {
                consumingInProgress = true;
                GoogleIAB.consumeProducts(consumeQueue.ToSkusArray());
            }
        }
    }

    /// <summary>
    /// Replaces the catalog with a single hard-coded gold pack priced 7.7 in HKD.
    /// </summary>
    private static void LoadAndroidSamsungProducts()
    {
        StoreKitProducts.Clear();

        var product1 = new StoreKitProduct();
        product1.Type = PurchaseType.Gold;
        product1.MoneyToBuy = 100;
        product1.Title = "100 Gold Pack";
        product1.Price = 7.7f;
        product1.CurrencySymbol = "HKD";
        product1.ProductIdentifier = string.Format("000000053695");

        StoreKitProducts.Add(product1);
    }

    /// <summary>
    /// iOS is checked first, then web, then Android and its store variants, then Metro. A build
    /// matching none of them stays Undefined.
    /// </summary>
    private static PlatformType GetPlatformType()
    {
        PlatformType platformType = PlatformType.Undefined;
        if (Version.IsIOs)
        {
            platformType = PlatformType.IOs;
        }
        else if (Version.IsWeb)
        {
            platformType = PlatformType.Web;
        }
        else if (Version.IsAndroid)
        {
            switch (Version.Device)
            {
                case UnityUtils.Device.SamsungAndroid:
                    platformType = PlatformType.SumsungAndroid;
                    break;
                case UnityUtils.Device.Amazon_Market:
                    platformType = PlatformType.KindleAndroid;
                    break;
                default:
                    platformType = PlatformType.Android;
                    break;
            }
        }
        else if (Version.IsMetro)
        {
            platformType = PlatformType.Metro;
        }
        return platformType;
    }

    /// <summary>
    /// Does nothing without a price string in the profile. On iOS it runs twice: an empty catalog
    /// asks the native store for products, and the non-empty catalog from productsReceived is then
    /// merged with server data.
    /// </summary>
    private static void LoadProducts()
    {
        var products = Profile.GetPricesStringFromProfile();
        if (!String.IsNullOrEmpty(products))
        {
            if (Version.IsIOs)
            {
                if (StoreKitProducts.Count == 0)
                {
                    // Requests the money, helicopter and VIP identifiers; the unlock and new-name
                    // products are not part of this request.
                    StoreKitBinding.RequestProductData(getMoneyProductIdentifiers + "," + helicopterIdentifiers + "," + vipStatusIdentifiers);
                }
                else
                {
                    if (StoreKitProducts.Count > 0)
                    {
                        ParseAndSetStoreKitProductsForIOS(products);
                        isSyncWithServersProducts = true;
                    }
                }
            }
            else if (Version.IsWeb)
            {
                ParseAndSetStoreKitProducts(products, PlatformType.Web);
            }
            else if (Version.IsAndroid)
            {
                PlatformType platformType = GetPlatformType();
                ParseAndSetStoreKitProducts(products, platformType);
            }
            else if (Version.IsMetro)
            {
                ParseAndSetStoreKitProducts(products, PlatformType.Metro);
            }
            else
            {
                // Builds that match no store get the template catalog.
                LoadTemplateProducts();
            }
        }
    }

    /// <summary>
    /// Fifteen gold and fifteen silver test packs. For index 3, gold is (100 + 6) * 9 = 954 for a
    /// price of 9, and silver is that times 10000, 9540000. Both packs of one index share the
    /// identifier "3".
    /// </summary>
    private static void LoadTemplateProducts()
    {
        for (int index = 1; index <= 15; index++)
        {
            StoreKitProducts.Add(new StoreKitProduct
            {
                Type = PurchaseType.Gold,
                MoneyToBuy = (100 + 2 * index) * index * index,
                Price = index*index,
                CurrencySymbol = "$",
                ProductIdentifier = index.ToString()
            });

            StoreKitProducts.Add(new StoreKitProduct
            {
                Type = PurchaseType.Silver,
                MoneyToBuy = (100 + 2 * index) * index * index * 10000,
                Price = index * index,
                CurrencySymbol = "$",
                ProductIdentifier = index.ToString()
            });
        }
    }

    /// <summary>
    /// Parses "id,money,isGold,price,bonus" entries separated by '|' into products for the given
    /// platform. A non-numeric field throws from the conversions, and nothing here catches it.
    /// </summary>
    private static List<StoreKitProduct> GetProductsListFromServer(string products, PlatformType platformType)
    {
        var localList = new List<StoreKitProduct>();
        
        if (!String.IsNullOrEmpty(products))
        {
            char[] stringSeparators = new[] {PricesDelimiter};
            string[] productsArray = products.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            foreach (var str in productsArray)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    string[] data = str.Split(PriceDataDelimiter);
                    // Entries without exactly five fields are skipped, as are ids outside the
                    // three ranges handled below.
                    if (data.Length == 5)
                    {
                        //product id; money to buy; isGold; price; bonus percents
                        int productId = Convert.ToInt32(data[0]);

                        // On non-web builds id 370 becomes the unlock-content entry. Its price is
                        // parsed as a float and no Type is set.
                        if (productId == 370 && platformType != PlatformType.Web)
                        {
                            localList.Add(new StoreKitProduct
                            {
                                ProductId = productId,
                                MoneyToBuy = Convert.ToInt32(data[1]),
                                Price = float.Parse(data[3]),
                                BonusValue = Convert.ToInt32(data[4]),
                                Dicount = Convert.ToDouble(data[4])/100,
                                CurrencySymbol = platformType == PlatformType.Web ? "Credits" : "HDK",
                                ProductIdentifier = GetIdentifiersByProductId(productId, platformType),
                                Title = "Unloack All Content"
                            });
                        }
                        else if (productId >= 300 && productId < 370)
                        {
                            // Ids 300 to 369 are money packs: a non-zero third field means gold.
                            // For "x,1000,1,5,20" the pack holds 1000 gold, costs 5, has
                            // BonusValue 20 and Dicount 0.2.
                            localList.Add(new StoreKitProduct
                            {
                                ProductId = productId,
                                MoneyToBuy = Convert.ToInt32(data[1]),
                                Type = Convert.ToBoolean(Convert.ToInt32(data[2])) ? PurchaseType.Gold : PurchaseType.Silver,
                                Price = Convert.ToInt32(data[3]),
                                BonusValue = Convert.ToInt32(data[4]),
                                Dicount = Convert.ToDouble(data[4])/100,
                                CurrencySymbol = platformType == PlatformType.Web ? "Credits" : "HDK",
                                ProductIdentifier = GetIdentifiersByProductId(productId, platformType),
                                Title = GetTitle(Convert.ToInt32(data[1]), Convert.ToInt32(data[4]), Convert.ToBoolean(Convert.ToInt32(data[2])))
                            });
                        }
                        else if (helicopterProducts.Contains((Product)productId))
                        {
                            // Helicopter entries take the enum name as their title and are priced
                            // through integer conversion.
                            localList.Add(new StoreKitProduct
                            {
                                ProductId = productId,
                                MoneyToBuy = Convert.ToInt32(data[1]),
                                Type = PurchaseType.Helicopter,
                                Price = Convert.ToInt32(data[3]),
                                BonusValue = Convert.ToInt32(data[4]),
                                Dicount = Convert.ToDouble(data[4])/100,
                                CurrencySymbol = platformType == PlatformType.Web ? "Credits" : "HDK",
                                ProductIdentifier = GetIdentifiersByProductId(productId, platformType),
                                Title = ((Product)productId).ToString()
                            });
                        }
                    }
                }
            }
        }
        return localList;
    }

    /// <summary>
    /// Merges server data into the store's iOS products by a case-insensitive identifier match.
    /// Bonus, ProductId and MoneyToBuy are copied from the first match; price and currency stay as
    /// the store gave them.
    /// </summary>
    private static void ParseAndSetStoreKitProductsForIOS(string products)
    {
        List<StoreKitProduct> tempProductList = GetProductsListFromServer(products, PlatformType.IOs);
        foreach (StoreKitProduct product in StoreKitProducts)
        {
	        var product1 = product;
	        List<StoreKitProduct> storeKitProductFromServer
                = tempProductList.Where(storeKitProductFromServer => product1.ProductIdentifier.ToLower() == storeKitProductFromServer.ProductIdentifier.ToLower())
                                 .ToList();
            
            Logger.Log("tempProduct" + storeKitProductFromServer.Count);
            if (storeKitProductFromServer.Count > 0)
            {
                product.BonusValue = storeKitProductFromServer[0].BonusValue;
                product.ProductId = storeKitProductFromServer[0].ProductId;
                product.MoneyToBuy = storeKitProductFromServer[0].MoneyToBuy;
            }
        }
    }

    /// <summary>
    /// Logs the raw price entries ten per call, so 23 entries take three calls of 10, 10 and 3,
    /// then logs each catalog product's fields.
    /// </summary>
    private static void printProductsList(string productString)
    {
        Logger.Log("********** TESTING:");
        Logger.Log("********** BASE STRING:\n");
        string[] storeKitProducts = productString.Split(PricesDelimiter);
        for (int i = 0; i < storeKitProducts.Length; i += 10)
        {
            string str = string.Empty;
            for (int j = 0; j < 10; j++)
                if (j + i < storeKitProducts.Length) str += storeKitProducts[j + i] + "\n";
            Logger.Log(string.Empty + str);
        }
        Logger.Log("********** BASE STRING END:\n");
        foreach (var product in StoreKitProducts)
        {
            Logger.Log("***** ITEM : " + product.ProductId + "\n***** IDENT: " + product.ProductIdentifier + "\n***** TITLE: " + product.Title + "\n***** DESCR: " + product.Description + "\n***** PRICE: " + product.Price + "\n***** CURR : " + product.CurrencySymbol + "\n***** MONEY: " + product.MoneyToBuy + "\n");
        }
        Logger.Log("********** TESTING END");
    }

    /// <summary>
    /// The catalog is replaced only when parsing produced entries; an empty result keeps the old
    /// list. The gold and silver lists are always rebuilt from whatever catalog remains.
    /// </summary>
    private static void ParseAndSetStoreKitProducts(string products, PlatformType platformType)
    {
        var localList = GetProductsListFromServer(products, platformType);

        if (localList.Count > 0)
        {
            StoreKitProducts.Clear();
            StoreKitProducts.AddRange(localList);
        }

        IEnumerable<StoreKitProduct> goldProducts = StoreKitProducts.Where(product => product.Type == PurchaseType.Gold);
        buyGoldIdentifiers = string.Empty;
        foreach (StoreKitProduct goldProduct in goldProducts)
        {
            buyGoldIdentifiers += string.Format("{0},", goldProduct.ProductIdentifier);
        }
        // Drops the comma left after the last id, so "a,b," becomes "a,b".
        buyGoldIdentifiers = buyGoldIdentifiers.TrimEnd(PriceDataDelimiter);

        IEnumerable<StoreKitProduct> silverProducts = StoreKitProducts.Where(product => product.Type == PurchaseType.Silver);
        buySilverIdentifiers = string.Empty;
        foreach (StoreKitProduct silverProduct in silverProducts)
        {
            buySilverIdentifiers += string.Format("{0},", silverProduct.ProductIdentifier);
        }
        buySilverIdentifiers = buySilverIdentifiers.TrimEnd(PriceDataDelimiter);

        getMoneyProductIdentifiers = string.Format("{0},{1}", buyGoldIdentifiers, buySilverIdentifiers);

        if (Version.Device == UnityUtils.Device.Amazon_Market)
        {
            var moneyProduct = getMoneyProductIdentifiers.Split(PriceDataDelimiter);
            var heliProduct = helicopterIdentifiers.Split(PriceDataDelimiter);
            var vipStatysProduct = vipStatusIdentifiers.Split(PriceDataDelimiter);

            // Slot 0 holds the unlock id and the three lists follow in order. With 12 money, 13
            // helicopter and 4 VIP ids the array has 30 slots.
            string[] requestedProducts = new string[moneyProduct.Length + heliProduct.Length + vipStatysProduct.Length + 1];//+1 for UnlockContent
            requestedProducts[0] = unlockContentIdentifier;
            for (int inx = 0; inx < moneyProduct.Length; inx++)
            {
                requestedProducts[inx + 1] = moneyProduct[inx];
            }
            for (int i = 0; i < heliProduct.Length; i++)
            {
                requestedProducts[i + 1 + moneyProduct.Length] = heliProduct[i];
            }
            for (int i = 0; i < vipStatysProduct.Length; i++)
            {
                requestedProducts[i + 1 + moneyProduct.Length + heliProduct.Length] = vipStatysProduct[i];
            }
            AmazonIAP.initiateItemDataRequest(requestedProducts);
        }
    }

    private static void PurchaseFailedEvent()
    {
        if (PurchaseFailed != null)
        {
            PurchaseFailed("Amazon purchase failed");
        }
        Logger.Log("purchaseFailedEvent");
    }

    /// <summary>
    /// A null receipt raises no event, but the log line below still runs.
    /// </summary>
    private static void PurchaseSuccessfulEvent(AmazonReceipt receipt)
    {
        if (PurchaseSuccessful != null && receipt != null)
        {
            //native iOS code sends receipt
            //Android/iOS code can't pass many parameters in a string
            PurchaseSuccessful(receipt.sku, string.Empty, 1);
        }
        Logger.Log("purchaseSuccessfulEvent: " + receipt);
    }

    /// <summary>
    /// Mirrors ListenToEvents so the static events do not keep this handler set after quit.
    /// </summary>
    private static void RemoveEventHandlers()
    {
        if (Version.IsAndroid)
        {
            if (Version.Device == UnityUtils.Device.Amazon_Market)
            {
                AmazonIAPManager.purchaseFailedEvent -= new Action( PurchaseFailedEvent );
                AmazonIAPManager.purchaseSuccessfulEvent -= new Action<AmazonReceipt>( PurchaseSuccessfulEvent );
            }
            else if (Version.Device == UnityUtils.Device.SamsungAndroid)
            {
                SamsungIAP.PurchaseSucceededEvent -= AndroinSamsungPurchaseSuccessful;
                SamsungIAP.PurchaseFailedEvent -= AndroinSamsungPurchaseFailed;
            }
            else
            {
                GoogleIABManager.billingSupportedEvent -= IABAndroidManager_billingSupportedEvent;
                GoogleIABManager.billingNotSupportedEvent -= IABAndroidManager_billingUnSupportedEvent;
                GoogleIABManager.consumePurchaseSucceededEvent -= IABAndroidManager_consumeSucceededEvent;
                GoogleIABManager.consumePurchaseFailedEvent -= IABAndroidManager_ConsumeFailedEvent;
                GoogleIABManager.purchaseSucceededEvent -= GoogleIABManager_purchaseSucceededEvent;
                GoogleIABManager.purchaseFailedEvent -= GoogleIABManager_purchaseFailedEvent;
                GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= IABAndroidManager_purchaseSignatureVerifiedEvent;
                GoogleIABManager.queryInventorySucceededEvent -= GoogleIABManager_queryInventorySucceededEvent;
            }
        }

        PurchaseSuccessful -= purchaseSuccessful;
        PurchaseCancelled -= purchaseCancelled;
        PurchaseFailed -= purchaseFailed;
        ProductListRequestFailed -= productListRequestFailed;
    }

    private static void productListRequestFailed(string error)
    {
        Logger.Log("productListRequestFailed: " + error);
    }

    /// <summary>
    /// Cancel and failure share the same handling: a pending unlock purchase is reported to the
    /// profile menu, then the in-progress flag is cleared.
    /// </summary>
    private static void purchaseCancelled(string error)
    {
        Logger.Log("purchaseCancelled: " + error);
        if (GuiMenuMain.IsBuyingUnlock)
            GuiMenuProfile.OnUnlockContentFailed();
        IsPurchaseInProcess = false;
    }

    private static void purchaseFailed(string error)
    {
        Logger.Log("purchaseFailed: " + error);
        if (GuiMenuMain.IsBuyingUnlock)
            GuiMenuProfile.OnUnlockContentFailed();
        IsPurchaseInProcess = false;
    }

    /// <summary>
    /// Raises the success event directly with no receipt and quantity 1.
    /// </summary>
    public void resultSuccess(string productIdentifie)
    {
        Logger.Log("resultSuccess: " + productIdentifie);
        PurchaseSuccessful(productIdentifie, null, 1);
    }

    public void resultFailed(string error)
    {
        Logger.Log("resultFailed: " + error);
        PurchaseFailed(error);
    }

    /// <summary>
    /// Credits first, then on the plain Google Play build sends the receipt for server checking. An
    /// invalid verdict later reverses the credit through DoDecreasePurchases.
    /// </summary>
    private static void purchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
        DoPurchases(productIdentifier);
        if (Version.Device == UnityUtils.Device.Android)
        {
            CheckPurchasesForAndroid(productIdentifier, receipt);
        }
        IsPurchaseInProcess = false;
    }

    /// <summary>
    /// Gold and silver must be built before InitializProductsIdentifiers joins them into the
    /// combined money list.
    /// </summary>
    private void InitializeIdentifiers()
    {
        InitializeGoldIdentifiers();
        InitializeSilverIdentifiers();
        InitializeHelicopterIdentifiers();
        InitializeVipStatusIdentifiers();
        InitializProductsIdentifiers();
    }

    /// <summary>
    /// Each entry in the "items" array whose product name is found in ProductIdentifiers raises a
    /// success; the profile is saved once after the loop. A reply without "items" fails with the
    /// raw text, and an exception fails with its base message.
    /// </summary>
    private static void OnEndRequestOrderDataHandlerFB(WwwRequest sender, string result)
    {
        try
        {
            var res = (Hashtable)(MiniJSON.jsonDecode(result));
            if (res.ContainsKey("items"))
            {
                var results = (ArrayList)res["items"];
                var item = string.Empty;
                foreach (Hashtable resultItem in results)
                {
                    result = resultItem["product"].ToString();
                    item = item + result + ",";
                    if (ProductIdentifiers.Contains(result))
                    {
                        if (PurchaseSuccessful != null)
                        {
                            PurchaseSuccessful(result, System.String.Empty, 1);
                        }
                    }
                }

                Profile.SynchronizeWithPlayerPrefsImmediately();
                PlayerProfileHelper.StoreProfile(false);
            }
            else
            {
                if (PurchaseFailed != null)
                {
                    PurchaseFailed(result);
                }
            }
        }
        catch (Exception e)
        {
            if (PurchaseFailed != null)
            {
                PurchaseFailed(e.GetBaseException().Message);
            }
        }
    }

    /// <summary>
    /// A "response" string found in ProductIdentifiers raises a success, and the profile is saved
    /// either way. A reply without "response" fails with the raw text, and an exception fails with
    /// its base message.
    /// </summary>
    private void OnEndRequestOrderDataHandlerVK(WwwRequest sender, string result)
    {
        try
        {
            var res = (Hashtable)(MiniJSON.jsonDecode(result));
            if (res.ContainsKey("response"))
            {
                result = (string)res["response"];
                if (ProductIdentifiers.Contains(result))
                {
                    if (PurchaseSuccessful != null)
                    {
                        PurchaseSuccessful(result, System.String.Empty, 1);
                    }
                }
                  
                Profile.SynchronizeWithPlayerPrefsImmediately();
                PlayerProfileHelper.StoreProfile(false);
            }
            else
            {
                productPurchaseFailed(result);
            }
        }
        catch (Exception e)
        {
            productPurchaseFailed(e.GetBaseException().Message);
        }
    }

    /// <summary>
    /// Turns a numeric payment error code into a readable message. Codes not listed keep "Purchase
    /// failed.", and the message is raised through productPurchaseFailed.
    /// </summary>
    private void ProcessFacebookError(long errorCode)
    {
        string errorInfo = "Purchase failed.";

        switch (errorCode)
        {
            case 1383001:
                errorInfo = "Facebook system issue.";
                break;
            case 1383002:
                errorInfo = "Developer called with the incorrect parameters.";
                break;
            case 1383003:
                errorInfo = "Processor decline.";
                break;
            case 1383004:
                errorInfo = "Developer attempted an operation Facebook does not allow.";
                break;
            case 1383005:
                errorInfo = "Facebook system issue.";
                break;
            case 1383006:
                errorInfo = "Facebook system issue.";
                break;
            case 1383007:
                errorInfo =
                    "App is not white listed. Or while in test mode, Developer attempted to debit a user that was not white listed.";
                break;
            case 1383008:
                errorInfo = "App is not responding; perhaps a server timeout issue.";
                break;
            case 1383009:
                errorInfo = "App responded to Facebook with an error code.";
                break;
            case 1383010:
                errorInfo = "User explicitly cancelled out of flow.";
                break;
            case 1383011:
                errorInfo = "Facebook system issue.";
                break;
            case 1383013:
                errorInfo = "Facebook system issue.";
                break;
            case 1383014:
                errorInfo = "Facebook system issue.";
                break;
            case 1383015:
                errorInfo = "Your application cancelled the order.";
                break;
            case 1383017:
                errorInfo = "Reached maximum number of credits in your balance.";
                break;
            case 1383018:
                errorInfo = "Occurs when a user has reached a predefined daily maximum";
                break;
            case 1383019:
                errorInfo =
                    "Occurs when the credit amount user spends in a single day exceeds a pre-defined threshold.";
                break;
            case 1383040:
                errorInfo = "Application Temporarily Unavailable";
                break;
            case 1383041:
                errorInfo = "User's financial instrument could not be charged.";
                break;
            case 1383042:
                errorInfo = "Login Required";
                break;
            case 1383043:
                errorInfo = "Facebook system error.";
                break;
            case 1383044:
                errorInfo = "Application needs to have a valid callback url.";
                break;
            case 1383045:
                errorInfo = "The application didn't return a valid json encoded response.";
                break;
            case 1383046:
                errorInfo = "The application return value was invalid after json_decoding the return value.";
                break;
            case 1383047:
                errorInfo = "The application response contains a 'method' parameter that didn't match the request.";
                break;
            case 1383048:
                errorInfo = "The application response didn't contain the 'content' field.";
                break;
            case 1383049:
                errorInfo = "The application returned an unknown response.";
                break;
            case 1383050:
                errorInfo = "Failure to verify the user when sending application callback.";
                break;
            case 1383051:
                errorInfo =
                    "The application is sending invalid item parameters (For example, price or quantity of the items is invalid).";
                break;
            case 1383052:
                errorInfo = "Empty App ID.";
                break;
        }

        productPurchaseFailed(errorInfo);
    }

    #endregion

    #endregion

    #region Delegates

    public delegate void ProductListReceivedEventHandler(List<StoreKitProduct> productList);

    /// <summary>
    /// The quantity is parsed from the native string only in productPurchased; every other place
    /// that raises this event passes 1.
    /// </summary>
    public delegate void ProductPurchasedEventHandler(string productIdentifier, string receipt, int quantity);

    public delegate void StoreKitEmptyEventHandler();

    public delegate void StoreKitErrorEventHandler(string error);

    public delegate void StoreKitStringEventHandler(string response);

    public delegate void ValidateReceiptSuccessfulEventHandler();

    #endregion
}
