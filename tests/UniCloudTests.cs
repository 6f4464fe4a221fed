using System.Collections.Generic;
using com.pritadex.unicloud.unitysdk;

public class AnalyticsTests : Host
{
    [Fact]
    public void LaunchSendsLowercasedNamesThenResumes()
    {
        string output = Capture(() => new UCAndroid().launchApp("token", UCUtil.Environment.Sandbox, UCUtil.LogLevel.Warn));

        // Enum names are expected in lower case, a null launch map as null, and onResume printed
        // on the line right after launchApp.
        Assert.Matches(@"UniCloud\.launchApp\(UnityPlayerActivity, token, sandbox, warn, null\)\n.*UniCloud\.onResume\(UnityPlayerActivity\)", output);
    }

    [Fact]
    public void TrackEventSendsTheMapWithoutNullValues()
    {
        Dictionary<string, string> parameter = new Dictionary<string, string> { { "level", "3" }, { "item", null } };

        string output = Capture(() => new UCAndroid().trackEvent("level_up", parameter));

        // The item entry, whose value is null, is expected to be left out of the HashMap.
        Assert.Contains("UniCloud.trackEvent(level_up, {level=3})", output);
    }

    [Fact]
    public void EnableFlagComesBackFromJava()
    {
        IUniCloud uniCloud = new UCAndroid();

        uniCloud.setEnable(false);
        Assert.False(uniCloud.isEnabled());
        uniCloud.setEnable(true);
        Assert.True(uniCloud.isEnabled());
    }
}

public class EventParameterTests : Host
{
    [Fact]
    public void PurchaseCoinWinsThenTrackContentThenExtra()
    {
        UCStats.TrackContent.role.Level = 3;
        UCStats.PurchaseCoin.Coin = "100";
        UCStats.PurchaseCoin.Provide = "store";
        Dictionary<string, string> extra = new Dictionary<string, string> { { "EV_ROLE_LEVEL", "9" }, { "EV_PC_COIN", "5" }, { "note", "x" } };

        Dictionary<string, string> parameter = UCStats.CreateParameter(extra);
        Dictionary<string, string> payment = UCStats.CreatePaymentParameter(extra);
        UCStats.PurchaseCoin.ResetPayment();

        // TrackContent's level 3 beats extra's 9 in both maps; CreateParameter keeps extra's coin
        // 5, while the payment map takes PurchaseCoin's 100.
        Assert.Equal(new[] { "3", "5", "x" }, new[] { parameter["EV_ROLE_LEVEL"], parameter["EV_PC_COIN"], parameter["note"] });
        Assert.Equal(new[] { "3", "100", "x" }, new[] { payment["EV_ROLE_LEVEL"], payment["EV_PC_COIN"], payment["note"] });
        // The caller's dictionary is expected unchanged.
        Assert.Equal("9", extra["EV_ROLE_LEVEL"]);
        // ResetPayment is expected to clear Coin, keep Provide and leave Currency as USD.
        Assert.Equal(new[] { "", "store", "USD" }, new[] { UCStats.PurchaseCoin.Coin, UCStats.PurchaseCoin.Provide, UCStats.PurchaseCoin.Currency });
    }

    [Fact]
    public void GameCoinIgnoresAnAmountOutOfRangeAndResetsAfterEachCall()
    {
        Dictionary<string, string> first = UCStats.CreateGameCoinParameter("gold", 5, "shop", "sword", null);
        Dictionary<string, string> second = UCStats.CreateGameCoinParameter("gold", 0, "shop", "sword", null);

        Assert.Equal("5", first["EV_GC_AMOUNT"]);
        // An amount of 0 is expected to become 1, and the coin type to be cleared after each call.
        Assert.Equal("1", second["EV_GC_AMOUNT"]);
        Assert.Equal("", UCStats.GameCoin.CoinType);
    }

    [Fact]
    public void ParametersCrossToNativeCodeAsJson()
    {
        Assert.Null(UCUtil.ConvertDictionaryToJSON(null));
        // Null converts to null, not to an empty JSON object.
        Assert.Equal("{\"level\":\"3\"}", UCUtil.ConvertDictionaryToJSON(new Dictionary<string, string> { { "level", "3" } }));
    }
}
