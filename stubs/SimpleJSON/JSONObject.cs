// Stand-in for the SimpleJSON library's JSON object; nothing here reads one.
namespace SimpleJSON
{
    public class JSONObject
    {
    }
}
