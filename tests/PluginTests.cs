using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class JoystickTests : Host
{
    [Fact]
    public void KeyFromTheDeviceRaisesEnableAndTheKey()
    {
        List<string> raised = new List<string>();
        HanderJoystickPlugin.onJoystickEnable += enabled => raised.Add("enable " + enabled);
        HanderJoystickPlugin.onJoystickEvent += key => raised.Add("key " + key);

        GameObject.Find("ComWirePlugin#").SendMessage("onComWireOnKey", "7");

        // The enable event is expected before the key itself.
        Assert.Equal(new[] { "enable True", "key 7" }, raised);
    }
}

public class PurchaseTests : Host
{
    // The object that the billing wrapper answers, once the plug-in has started as in a device build.
    private static GameObject Receiver()
    {
        // Runs InAppPurchasePlugin's static constructor if it has not run, so the receiver object
        // exists; Find would give null for a name no GameObject was created with.
        RuntimeHelpers.RunClassConstructor(typeof(InAppPurchasePlugin).TypeHandle);
        return GameObject.Find("InAppPurchasePluginReceive#");
    }

    [Fact]
    public void PurchaseReachesTheWrapperWhichCancelsIt()
    {
        List<string> cancelled = new List<string>();
        InAppPurchasePlugin.onCancelledTransaction += cancelled.Add;

        // Capturing the output lets the test check the Java call and its arguments as Java prints
        // them, with the consume flag as lower-case true.
        string output = Capture(() => InAppPurchasePlugin.purchaseProduct("gem"));
        InAppPurchasePlugin.onCancelledTransaction -= cancelled.Add;

        // The wrapper's constructor reported billing ready, so payments are expected to be
        // possible in a device build.
        Assert.True(InAppPurchasePlugin.canMakePayments());
        Assert.Contains("com.UnityGoogleIapPlugin.Wrapper.Purchase(gem, true)", output);
        Assert.Equal(new[] { "gem" }, cancelled);
    }

    [Fact]
    public void CompletedPurchasesAreKeptWithAutoUpdate()
    {
        List<string> completed = new List<string>();
        InAppPurchasePlugin.EventType_String_Int_String handler = (id, quantity, receipt) => completed.Add(id + " " + quantity + " " + receipt);
        InAppPurchasePlugin.onCompletedTransaction += handler;
        InAppPurchasePlugin.setInAppPurchaseAutoUpdate(true);

        // A success message carries only the id; the test expects quantity 1 and the id again as
        // the receipt.
        Receiver().SendMessage("OnLaunchPurchaseSuccess", "gem100");
        // A completed transaction arrives as JSON with productID, quantity and receipt fields.
        Receiver().SendMessage("OnCompletedTransaction", "{\"productID\":\"gem500\",\"quantity\":2,\"receipt\":\"r\"}");
        // Turns the flag back off, since it is static and outlives this test.
        InAppPurchasePlugin.setInAppPurchaseAutoUpdate(false);
        InAppPurchasePlugin.onCompletedTransaction -= handler;

        Assert.Equal(new[] { "gem100 1 gem100", "gem500 2 r" }, completed);
        Assert.True(InAppPurchasePlugin.isProductPurchased("gem100"));
        Assert.True(InAppPurchasePlugin.isProductPurchased("gem500"));
    }

    [Fact]
    public void FailedPurchaseRaisesTheIdAndTheError()
    {
        List<string> failed = new List<string>();
        InAppPurchasePlugin.EventType_String_String handler = (id, error) => failed.Add(id + " " + error);
        InAppPurchasePlugin.onFailedTransaction += handler;

        // Id and error arrive in one string joined by a plus sign: "gem+declined" is expected to
        // split into gem and declined.
        Receiver().SendMessage("OnLaunchPurchaseFail", "gem+declined");
        InAppPurchasePlugin.onFailedTransaction -= handler;

        Assert.Equal(new[] { "gem declined" }, failed);
    }

    [Fact]
    public void EditorBranchCancelsAPurchaseAndListsNoProducts()
    {
        // Started first, while Host has the device build set, so the plug-in starts as on a device
        // before the editor flag is turned on.
        Receiver();
        Application.isEditor = true;
        List<string> cancelled = new List<string>();
        InAppPurchasePlugin.ProductData[] products = null;
        InAppPurchasePlugin.EventType_ProductDataArray handler = received => products = received;
        InAppPurchasePlugin.onCancelledTransaction += cancelled.Add;
        InAppPurchasePlugin.onProductsRequestDidReceiveResponse += handler;

        InAppPurchasePlugin.purchaseProduct("gem");
        InAppPurchasePlugin.requestProductData(new[] { "gem" });
        InAppPurchasePlugin.onCancelledTransaction -= cancelled.Add;
        InAppPurchasePlugin.onProductsRequestDidReceiveResponse -= handler;

        // In the editor the test expects no payments, a cancel for the purchase and an empty, not
        // null, product list.
        Assert.False(InAppPurchasePlugin.canMakePayments());
        Assert.Equal(new[] { "gem" }, cancelled);
        Assert.Empty(products);
    }

    [Fact]
    public void ProductAnswerDropsShortItems()
    {
        InAppPurchasePlugin.ProductData[] products = null;
        InAppPurchasePlugin.EventType_ProductDataArray handler = received => products = received;
        InAppPurchasePlugin.onProductsRequestDidReceiveResponse += handler;

        Receiver().SendMessage("OnProductsRequestDidReceiveResponse", "gem\uFFFE0.99\uFFFEGem\uFFFEA gem\uFFFFshort\uFFFE1.99");
        InAppPurchasePlugin.onProductsRequestDidReceiveResponse -= handler;

        InAppPurchasePlugin.ProductData product = Assert.Single(products);
        Assert.Equal(new[] { "gem", "0.99", "Gem", "A gem" }, new[] { product.identifier, product.price, product.title, product.description });
    }

    [Fact]
    public void RestoreInTheEditorClearsKeptIdsAndFinishes()
    {
        bool finished = false;
        InAppPurchasePlugin.EventTypeNullArgs handler = () => finished = true;
        InAppPurchasePlugin.setInAppPurchaseAutoUpdate(true);
        // Keeps gem as purchased first, so the restore in the editor can be seen to clear it.
        Receiver().SendMessage("OnLaunchPurchaseSuccess", "gem");
        InAppPurchasePlugin.setInAppPurchaseAutoUpdate(false);
        Application.isEditor = true;
        InAppPurchasePlugin.onRestoreCompletedTransactionsFinished += handler;

        InAppPurchasePlugin.restoreCompletedTransactions();
        InAppPurchasePlugin.onRestoreCompletedTransactionsFinished -= handler;

        Assert.True(finished);
        Assert.True(InAppPurchasePlugin.isInAppPurchaseUpdated);
        Assert.False(InAppPurchasePlugin.isProductPurchased("gem"));
    }
}
