using UnityEngine;
using System.Collections;
using System;

public class MyGameSetting : MonoBehaviour {

	/// <summary>
	/// Its length, 5, sets how many three-line language blocks Init skips before the shared lines.
	/// </summary>
	public static string[] LANGPATHS = { "En/", "zh_TW/", "zh_CN","Ja","Ko" };
	public static int Ad_Type;
	public static int Ad_Int;
	public static string Ad_String;
	public static int OfferWall_Type;
	public static int OfferWall_Int;
    public static int ConsumeBasePoint;
    public static string OfferWall_String;
	public static int Read_Type;
    public static int Language_Type;

	public static string resourcesPath = "Resources40";

	public static bool isOnline = true;

    //Iap
    public static bool bIap = false;
    public static string iapLastName = string.Empty;
    public static Hashtable iap = new Hashtable();
    public static string iapKey = string.Empty;

    //Daldario
    public static string ver;
    public static string daldario_game_id = "CHI";
    public static int daldario_lang_index = 2;
    public static int loginType = 0;
    private static string _lang = string.Empty;


    public static string lang
    { 
        get
        { 
            // The code is cached on first read, so a later change to Language_Type does not change
            // it. Type 1 and unknown types give "en".
            if (string.IsNullOrEmpty(_lang))
            {
                switch (Language_Type)
                { 
                    case 2:
                        _lang = "zh-Hant";
                        break;
                    case 3:
                        _lang = "zh-Hans";
                        break;
                    case 4:
                        _lang = "ja";
                        break;
                    case 5:
                        _lang = "ko";
                        break;
                    default:
                        _lang = "en";
                        break;
                }
            }
            return _lang;
        }
    }

    public static void Init()
    {
        string[] loadGameSet = TxtReader.Read("GameSetting/", "MyGameSetting", "\n", TxtReader.ReaderType.inResource);
        if (loadGameSet.Length > 0)
        {
            Language_Type = int.Parse(loadGameSet[1]);
            string lang;

            switch (Language_Type)
            {
                case 0:
                    // The system language is mapped to types 2 to 5. Anything else becomes 1.
                    lang = LocalizationPlugin.GetSystemLanguage();
                    switch (lang)
                    { 
                        case "zh-Hant":
                            Language_Type = 2;
                            break;
                        case "zh-Hans":
                            Language_Type = 3;
                            break;
                        case "ja":
                            Language_Type = 4;
                            break;
                        case "ko":
                            Language_Type = 5;
                            break;
                        default:
                            Language_Type = 1;
                            break;
                    }
                    break;
                default:
                    break;
            }

            int pos = Language_Type * 3 - 1;

            bIap = int.Parse(loadGameSet[pos + 2]) == 1;

            string[] a = loadGameSet[pos].Split(","[0]);
            string[] b = loadGameSet[pos + 1].Split(","[0]);
            Ad_Type = int.Parse(a[0]);
            // Ad type 0 has no string or number fields.
            if (Ad_Type > 0)
            {
                Ad_String = a[1];
                Ad_Int = int.Parse(a[2]);
            }
            OfferWall_Type = int.Parse(b[0]);
            ConsumeBasePoint = int.Parse(b[1]);
            // Type 1 carries a string and a number, type 2 only a string, and other types neither.
            switch (OfferWall_Type)
            {
                case 1:
                    OfferWall_String = b[2];
                    OfferWall_Int = int.Parse(b[3]);
                    break;
                case 2:
                    OfferWall_String = b[2];
                    break;
                default:
                    break;
            }
            // 2 + 5*3 = 17, the first line after every language block.
            pos = 2 + (LANGPATHS.Length * 3);

            string[] details = loadGameSet[pos++].Split(","[0]);

            iapKey = details[0];

            iapLastName = details[1];

            // Items are "name#id" and each ends with ';'.
            string[] split = details[2].Split(";"[0]);

            iap.Clear();
            // The last split element is skipped because it holds the text after the final ';'. For
            // example, "gold#3;gem#4;" gives three elements and handles two.
            for (int i = 0; i < split.Length - 1; i++)
            {
                string[] details2 = split[i].Split("#"[0]);
                if (details2.Length == 2)
                {
                    if (iap.ContainsKey(int.Parse(details2[1])))
                    {
                        Debug.Log("already have iap : " + split[i]);
                    }
                    else
                    {
                        // With a prefix "p", "gold#3" is stored as iap[3] = "p.gold". A repeated
                        // id keeps its first value.
                        string key = string.IsNullOrEmpty(iapLastName) ? string.Empty : iapLastName + ".";
                        iap.Add(int.Parse(details2[1]), key + details2[0]);
                    }
                }
                else
                {
                    Debug.Log("iap field format wrong = " + split[i]);
                }
            }

            Read_Type = int.Parse(loadGameSet[pos++]);
            // A read type of 0 is treated as 1.
            if (Read_Type == 0)
            {
                Read_Type = 1;
            }
           
            ver = loadGameSet[pos++];

            // Each optional line is used only if it exists and is not empty. An empty line does
            // not advance pos, so every later optional check stops at the same line.
            if (pos < loadGameSet.Length && loadGameSet[pos].Length > 0)
            {
                isOnline = int.Parse(loadGameSet[pos++]) == 1;
            }

            if (pos < loadGameSet.Length && loadGameSet[pos].Length > 0)
            {
                string[] env = loadGameSet[pos++].Split(","[0]);
                if (env.Length > 0)
                {
                    ServerCommunicate.URL.environment = int.Parse(env[0]);
                }
                if (env.Length > 1)
                {
                    ServerCommunicate.URL.dlEnvironment = int.Parse(env[1]);
                }
              
            }
            if (pos < loadGameSet.Length && loadGameSet[pos].Length > 0)
            {
                resourcesPath = loadGameSet[pos++];
            }

            if (pos < loadGameSet.Length && loadGameSet[pos].Length > 0)
            {
                daldario_game_id = loadGameSet[pos++];
            }

            if (pos < loadGameSet.Length && loadGameSet[pos].Length > 0)
            {
                daldario_lang_index = int.Parse(loadGameSet[pos++]);
            }

            if (pos < loadGameSet.Length && loadGameSet[pos].Length > 0)
            {
                // url_db joins lines pos and pos+2, and url_ab joins pos+1 and pos+3. Together
                // they use four lines.
                ServerCommunicate.URL.url_db = loadGameSet[pos] + loadGameSet[pos + 2]; pos++;
                ServerCommunicate.URL.url_ab = loadGameSet[pos] + loadGameSet[pos + 2]; pos += 3;
            }

            // This line is read unconditionally, so the file must still hold a numeric line at
            // pos.
            loginType = int.Parse(loadGameSet[pos++]);
        }
    }

	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}


}
