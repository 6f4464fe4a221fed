// Stand-in for MiniJSON, which no registry here serves: it hands on to LitJson.
namespace MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return LitJson.JsonMapper.ToJson(obj);
        }
    }
}
