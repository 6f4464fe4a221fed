public class ServerCommunicate {

    // Server settings, read from MyGameSetting.
    public class URL
    {
        public static int environment;
        public static int dlEnvironment;
        public static string url_db;
        public static string url_ab;
    }
}
