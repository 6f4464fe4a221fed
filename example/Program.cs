// Plays the host's part, Unity's and the Java side's, around the scripts: the bridge's prints
// ("AndroidJava: ...") show what reached the Java side.
using System;
using System.Collections;
using UnityEngine;
using com.pritadex.unicloud.unitysdk;

// Init must run before anything reads lang, ver or iap, and before the purchase below takes
// product 1 from iap.
MyGameSetting.Init();
Console.WriteLine("language: " + MyGameSetting.lang + ", version: " + MyGameSetting.ver);
foreach (DictionaryEntry product in MyGameSetting.iap)
{
    Console.WriteLine("product " + product.Key + ": " + product.Value);
}

HanderJoystickPlugin.onJoystickEvent += key => Console.WriteLine("joystick key: " + key);
// Plays the joystick device: the host sends a key straight to the plug-in's object, as the Java
// side would.
GameObject.Find("ComWirePlugin#").SendMessage("onComWireOnKey", "19");

InAppPurchasePlugin.setInAppPurchaseAutoUpdate(true);
InAppPurchasePlugin.onCompletedTransaction += (id, quantity, receipt) => Console.WriteLine("purchase completed: " + id);
InAppPurchasePlugin.onCancelledTransaction += id => Console.WriteLine("purchase cancelled: " + id);
InAppPurchasePlugin.purchaseProduct((string)MyGameSetting.iap[1]);

IUniCloud uniCloud = new UCAndroid();
uniCloud.launchApp("exampleAppToken", UCUtil.Environment.Sandbox, UCUtil.LogLevel.Info);
UCStats.TrackContent.user.ID = "player1";
UCStats.TrackContent.role.Level = 3;
uniCloud.trackEvent("level_up", UCStats.CreateParameter());
UCStats.PurchaseCoin.Coin = "100";
UCStats.PurchaseCoin.Money = "0.99";
// CreateParameter and CreatePaymentParameter fold the UCStats fields set just above into the maps
// sent.
uniCloud.trackRevenue(0.99, "purchase", UCStats.CreatePaymentParameter(null));
