/*
 * Tests that MyGameSetting.Init reads the shipped settings file from Resources and how it reacts
 * to an edited copy, then that TxtReader reads text from each of its sources: the persistent data
 * folder, Resources and a zipped bundle in that folder. Edited files go to temporary folders, and
 * the Resources root and UI culture are put back in a finally block because both are static and
 * shared by later tests.
 */
using System.Globalization;
using System.IO;
using System.IO.Compression;
using UnityEngine;

public class GameSettingTests : Host
{
    [Fact]
    public void InitReadsTheShippedSettings()
    {
        MyGameSetting.Init();

        Assert.Equal("en", MyGameSetting.lang);
        Assert.Equal(10, MyGameSetting.Ad_Int);
        Assert.Equal("en", MyGameSetting.OfferWall_String);
        Assert.True(MyGameSetting.bIap);
        Assert.Equal("IAP_PUBLIC_KEY", MyGameSetting.iapKey);
        Assert.Equal("com.example.game.gem500", MyGameSetting.iap[2]);
        Assert.Equal("1.0.0", MyGameSetting.ver);
        Assert.Equal("http://localhost/db/game.db", ServerCommunicate.URL.url_db);
        Assert.Equal("http://localhost/ab/bundles/", ServerCommunicate.URL.url_ab);
    }

    [Fact]
    public void InitFollowsTheSystemLanguageAndSkipsBadProducts()
    {
        // Rows of the shipped file are overwritten by index in a copy, so the shipped file stays
        // as the other tests expect it.
        string[] lines = File.ReadAllLines(Path.Combine(Resources.root, "GameSetting/MyGameSetting.txt"));
        lines[1] = "0";
        // Each product is name#index: a takes index 1, b repeats index 1 and is reported as
        // already there, c has no index and is reported as wrong, d takes index 2, so iap ends
        // with two entries.
        lines[17] = "key,,a#1;b#1;c;d#2;";
        lines[18] = "0";
        string root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(root, "GameSetting"));
        File.WriteAllText(Path.Combine(root, "GameSetting/MyGameSetting.txt"), string.Join("\n", lines));
        string shippedRoot = Resources.root;
        CultureInfo culture = CultureInfo.CurrentUICulture;
        Resources.root = root;
        // ko-KR makes the stub's systemLanguage Korean, which the test expects to give language
        // type 5 once row 1 is "0".
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        string output;
        try
        {
            output = Capture(MyGameSetting.Init);
        }
        finally
        {
            Resources.root = shippedRoot;
            CultureInfo.CurrentUICulture = culture;
        }

        Assert.Equal(5, MyGameSetting.Language_Type);
        Assert.Equal(50, MyGameSetting.Ad_Int);
        Assert.False(MyGameSetting.bIap);
        Assert.Equal(2, MyGameSetting.iap.Count);
        Assert.Equal("a", MyGameSetting.iap[1]);
        Assert.Equal("d", MyGameSetting.iap[2]);
        Assert.Contains("already have iap : b#1", output);
        Assert.Contains("iap field format wrong = c", output);
        Assert.Equal(1, MyGameSetting.Read_Type);
    }
}

public class TxtReaderTests : Host
{
    [Fact]
    public void ReadsFromEachSource()
    {
        Directory.CreateDirectory(Application.persistentDataPath + "/texts");
        File.WriteAllText(Application.persistentDataPath + "/texts/hello.txt", "a\nb");
        // The bundle is a zip named gametext whose entry is the folder plus the file name with
        // .txt, the name the stub bundle looks entries up by.
        using (ZipArchive bundle = ZipFile.Open(Application.persistentDataPath + "/gametext", ZipArchiveMode.Create))
        using (StreamWriter entry = new StreamWriter(bundle.CreateEntry("texts/bundled.txt").Open()))
        {
            entry.Write("c\nd");
        }

        Assert.Equal(new[] { "a", "b" }, TxtReader.Read("texts/", "hello", TxtReader.ReaderType.outResource));
        // Row 1 of the shipped settings file is expected to read "1".
        Assert.Equal("1", TxtReader.Read("GameSetting/", "MyGameSetting", TxtReader.ReaderType.inResource)[1]);
        Assert.Equal(new[] { "c", "d" }, TxtReader.Read("texts/", "bundled", TxtReader.ReaderType.assetbundle));
    }

    [Fact]
    public void MissingFileGivesNullAndEmptySplitTheWholeText()
    {
        File.WriteAllText(Application.persistentDataPath + "/hello.txt", "a\nb");

        string output = Capture(() => Assert.Null(TxtReader.Read("", "missing", TxtReader.ReaderType.outResource)));
        Assert.Contains("file not exists", output);
        // With an empty separator the whole text is expected back as one element, newline kept.
        Assert.Equal(new[] { "a\nb" }, TxtReader.Read("", "hello", "", TxtReader.ReaderType.outResource));
    }
}
