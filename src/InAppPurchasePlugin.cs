/*
 * Wraps a Java billing class behind static methods and C# events. A receiver GameObject created at
 * type initialization gets Java callbacks by method name, turns them into typed arguments and
 * raises the matching event. In the editor, each request answers at once with an empty product
 * list, a cancellation or a finished restore. Auto update can subscribe to the completed and
 * restored events and record each purchased product identifier in a shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using LitJson;

public class InAppPurchasePlugin : MonoBehaviour
{
    // Implement as simple singleton (https://msdn.microsoft.com/en-us/library/ff650316.aspx).
    static readonly InAppPurchasePlugin iapp = new GameObject("InAppPurchasePluginReceive#").AddComponent<InAppPurchasePlugin>();

	private static string nativeJavaClassName = "com.UnityGoogleIapPlugin.Wrapper";

	/// <summary>
	/// Set only by the OnInitIapSuccess and OnInitIapFail callbacks. It stays false until the Java
	/// side reports success.
	/// </summary>
	private static bool canUseIap = false;

	/// <summary>
	/// Created lazily by _addTransactionObserverIAP and disposed in OnDestroy.
	/// </summary>
	private static AndroidJavaObject ajo = null;

    // Declare the ProductData class.
    public class ProductData
    {
        // The string that identifies the product.
        public readonly string identifier;
        // A string that represents the price of the product expressed as currency.
        public readonly string price;
        // The product name.
        public readonly string title;
        // The description string of the product.
        public readonly string description;

        public ProductData(string productIdentifier, string productPrice, string productTitle, string productDescription)
        {
            this.identifier = productIdentifier;
            this.price = productPrice;
            this.title = productTitle;
            this.description = productDescription;
        }
    }

    // Initialize the plug-in.
    private static bool m_isInitialed = initialPlugin();
    /// <summary>
    /// Static initializers run in textual order, so the receiver object above already exists when
    /// the Java object is created here.
    /// </summary>
    private static bool initialPlugin()
    {

        if (!Application.isEditor)
        {
			_addTransactionObserverIAP();
        }

        if (m_isInitialed)
        {

            m_isInitialed = true;
        }

        return true;
    }

	// Return true if this device can make payments.
	private static bool _canMakePaymentsIAP()
	{
        return canUseIap;
    }
    public static bool canMakePayments()
    {
        // The editor always answers false; on device the answer is whatever the last init callback
        // reported.
        return Application.isEditor ? false : _canMakePaymentsIAP();
    }

    private static void _requestProductDataIAP(string productIdsSequence)
    {
    }

    public static void requestProductData(string[] productIdentifiers)
    {
        if (Application.isEditor)
        {
            // With an empty response, parseProductsSequence splits "" into one entry of one field;
            // that entry is dropped, so subscribers get an empty array.
            iapp.OnProductsRequestDidReceiveResponse(string.Empty);
        }
        else
        {
            // Identifiers are joined with the same separator that parseProductsSequence splits on.
            _requestProductDataIAP(string.Join(m_separator0, productIdentifiers));
        }
    }

    public delegate void EventType_String(string s);
    public delegate void EventType_String_Int(string s, int i);

    // Raise an event with an array of products parsed from the response.
    public delegate void EventType_ProductDataArray(ProductData[] pd);
    public static event EventType_ProductDataArray onProductsRequestDidReceiveResponse;
    /// <summary>
    /// The response is parsed only when someone is subscribed.
    /// </summary>
    private void OnProductsRequestDidReceiveResponse(string productsSequence)
    {
        if (onProductsRequestDidReceiveResponse != null)
        {
            onProductsRequestDidReceiveResponse(parseProductsSequence(productsSequence));
        }
    }

    private static void _purchaseProductIAP(string productIdentifier, int quantity)
    {
		// If the Java object was never created, nothing is sent and no callback follows. Only the
		// identifier and the flag true are passed to the Java Purchase method.
		if (ajo != null) {
			ajo.Call("Purchase", productIdentifier, true);
		}
    }

    // Add a payment request to the payment queue.
    public static void purchaseProduct(string productIdentifier)
    {
        purchaseProduct(productIdentifier, 1);
    }

    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        if (Application.isEditor)
        {
            // In the editor every purchase is reported as cancelled at once.
            iapp.OnCancelledTransaction(productIdentifier);
        }
        else
        {
            _purchaseProductIAP(productIdentifier, quantity);
        }
    }

    // Raise an event with a purchase transaction restored by the user for a product for that user.
    public delegate void EventType_String_Int_String(string s1, int i, string s2);
    public static event EventType_String_Int_String onRestoredTransaction;
    private void OnRestoredTransaction(string productId, int quantity, string receipt)
    {
        if (onRestoredTransaction != null)
        {
            onRestoredTransaction(productId, quantity, receipt);
        }
    }

    // Raise an event with a purchase transaction successfully completed by the user for a product.
    public delegate void EventType_String_String(string s1, string s2);
    public static event EventType_String_Int_String onCompletedTransaction;
    private void OnCompletedTransaction(string jsonReceive)
    {
       

        // Expects a JSON object with keys productID, quantity and receipt. Quantity goes through
        // its string form, so both a number and a numeric string convert.
        JsonData jd = JsonMapper.ToObject<JsonData>(jsonReceive);
        string productId = jd["productID"].ToString();
        int quantity = Convert.ToInt32(jd["quantity"].ToString());
        string receipt = jd["receipt"].ToString();
        if (onCompletedTransaction != null)
        {
            onCompletedTransaction(productId, quantity, receipt);
        }
    }

	private void OnLaunchPurchaseSuccess(string message){
		// The Android success message stands as both the product id and the receipt, and the
		// quantity is fixed at 1.
		OnCompletedTransactionForAndroid (message, 1, message);
	}
	
	private void OnLaunchPurchaseCancel(string message){
		OnCancelledTransaction (message);
	}

	private void OnLaunchPurchaseFail(string message){
		// The message must hold a '+'. The text before the first '+' goes out as the first event
		// argument, and the text after it as the error.
		string [] split = message.Split ("+"[0]);
		OnFailedTransactionForAndroid (split [0], split [1]);
	}

	private void OnInitIapSuccess(string message){
		canUseIap = true;
	}

	private void OnInitIapFail(string message){
		canUseIap = false;
	}

	private void OnCompletedTransactionForAndroid(string productId, int quantity, string receipt)
	{
		if (onCompletedTransaction != null)
		{
			onCompletedTransaction(productId, quantity, receipt);
		}
	}

    // Raise an event with a cancelled purchase.
    public static event EventType_String onCancelledTransaction;
    private void OnCancelledTransaction(string productId)
    {
        if (onCancelledTransaction != null)
        {
            onCancelledTransaction(productId);
        }
    }

    // Raise an event with a purchase transaction that failed.
    public static event EventType_String_String onFailedTransaction;
    private void OnFailedTransaction(string errorDescription)
    {
        if (onFailedTransaction != null)
        {
            // Without a product id, "None" fills the first argument.
            onFailedTransaction("None", errorDescription);
        }
    }

	private void OnFailedTransactionForAndroid(string str1 ,string error)
	{
		if (onFailedTransaction != null)
		{
			onFailedTransaction(str1 , error);
		}
	}

    private static void _restoreCompletedTransactionsIAP()
    {
    }

    // Called after restoring purchase transactions.
    public static void restoreCompletedTransactions()
    {
        // The purchased list is emptied and the updated flag cleared before the restore starts. In
        // the editor the finished callback sets the flag back to true immediately.
        isInAppPurchaseUpdated = false;
        m_purchasedProducts.Clear();

        if (Application.isEditor)
        {
            iapp.OnRestoreCompletedTransactionsFinished();
        }
        else
        {
            _restoreCompletedTransactionsIAP();
        }
    }

    // Raise an event when restore attempt for transactions has finished.
    public delegate void EventTypeNullArgs();
    public static event EventTypeNullArgs onRestoreCompletedTransactionsFinished;
    private void OnRestoreCompletedTransactionsFinished()
    {
        isInAppPurchaseUpdated = true;

        if (onRestoreCompletedTransactionsFinished != null)
        {
            onRestoreCompletedTransactionsFinished();
        }
    }

    // Raise an event with an error description when restore attempt for transactions has failed.
    public static event EventType_String onFailedToRestoreCompletedTransactions;
    private void OnFailedToRestoreCompletedTransactions(string errorDescription)
    {
        if (onFailedToRestoreCompletedTransactions != null)
        {
            onFailedToRestoreCompletedTransactions(errorDescription);
        }
    }

    
    // Start to update purchasedProducts automatically.
    public static void setInAppPurchaseAutoUpdate(bool bEnable)
    {
        if (bEnable)
        {
            // This guard stops a second enable from adding didPurchasedProduct twice.
            if (!m_bInAppPurchaseAutoUpdate)
            {
                UnityEngine.Debug.Log("setInAppPurchaseAutoUpdate: Enable");
                m_bInAppPurchaseAutoUpdate = true;

                onRestoredTransaction += didPurchasedProduct;            // productId, quantity, receipt
                onCompletedTransaction += didPurchasedProduct;           // productId, quantity, receipt
            }
        }
        else
        {
            UnityEngine.Debug.Log("setInAppPurchaseAutoUpdate: Disable");
            m_bInAppPurchaseAutoUpdate = false;

            // Disabling always unsubscribes. In C#, removing a delegate that was never added does
            // nothing.
            onRestoredTransaction -= didPurchasedProduct;            // productId, quantity, receipt
            onCompletedTransaction -= didPurchasedProduct;           // productId, quantity, receipt
        }
    }

	// Auto update purchasedProducts.
	private static bool m_bInAppPurchaseAutoUpdate = false;
	private static bool m_isInAppPurchaseUpdated = false;
	private static List<string> m_purchasedProducts = new List<string>();
	public static bool isProductPurchased(string identifier)
	{
		// A linear search over the identifiers recorded by didPurchasedProduct.
		return m_purchasedProducts.Contains(identifier);
	}

	public static bool isInAppPurchaseUpdated
	{ 
		get{ return m_isInAppPurchaseUpdated;}
		private set{ m_isInAppPurchaseUpdated = value;}
	}

	private static void didPurchasedProduct(string identifier, int quantity, string receipt)
	{
		// Each identifier is kept once. Quantity and receipt are not stored.
		if (!isProductPurchased(identifier))
		{
			m_purchasedProducts.Add(identifier);
		}
	}

	//Split the message into separate ProductData items
	private static string m_separator0 = new string(new char[] { (char)0xFFFF });       // \xffff
	/// <summary>
	/// Separates fields inside one product. The separator above separates products.
	/// </summary>
	private static string m_separator1 = new string(new char[] { (char)0xFFFE });       // \xfffe
	/// <summary>
	/// Example: "a" FFFE "1" FFFE "T" FFFE "D" FFFF "b" FFFE "2" gives two entries. The first
	/// becomes ProductData(a,1,T,D). The second has only two fields, so it is skipped. Fields
	/// beyond the fourth are ignored.
	/// </summary>
	private static ProductData[] parseProductsSequence(string productsSequence)
	{
		string[] seq = productsSequence.Split(m_separator0.ToCharArray());

		char[] pSeparator = m_separator1.ToCharArray();

		// The array is sized for every entry and then shrunk to the count of entries that were
		// kept.
		ProductData[] rtnValue = new ProductData[seq.Length];
		int count = 0;
		foreach (string item in seq)
		{
			string[] tmp = item.Split(pSeparator);            // productIdentifier + separator + price + title + description
			if (tmp.Length > 3)
			{
				rtnValue[count] = new ProductData(tmp[0], tmp[1], tmp[2], tmp[3]);
				++count;
			}
		}

		Array.Resize(ref rtnValue, count);
		return (count > 0) ? rtnValue : new ProductData[0];
	}

    private static void _addTransactionObserverIAP()
    {
		if (ajo == null) {
			// iapKey is read here, so MyGameSetting.Init must run before this class is first used,
			// or the key is still empty.
			ajo = new AndroidJavaObject (nativeJavaClassName, false, MyGameSetting.iapKey);
		}
    }

	void Start() {
		// The receiver must survive scene loads for later Java callbacks to find it.
		DontDestroyOnLoad(this);
	}

	void OnDestroy(){
		if (ajo != null) {
			ajo.Dispose ();
		}
		ajo = null;
	}

}
