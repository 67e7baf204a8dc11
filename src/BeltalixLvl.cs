using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Empty MonoBehaviour; Start only checks network reachability and does nothing with the result,
/// and Update has no body.
/// </summary>
public class BeltalixLvl : MonoBehaviour
{
    void Start()
    {
        if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
        {
        }
    }
    
    void Update()
    {
    }
}
/// <summary>
/// Extension wrappers over BeltalixJson; the decode helpers return null when the parsed value is
/// not the requested collection type.
/// </summary>
public static class MiniJsonExtensions
{
    public static string toJson(this IDictionary obj)
    { return BeltalixJson.jsonEncode(obj); }
    
    public static string toJson(this Dictionary<string, string> obj)
    { return BeltalixJson.jsonEncode(obj); }
    
    public static List<object> arrayListFromJson(this string json)
    { return BeltalixJson.jsonDecode(json) as List<object>; }
    
    public static IDictionary hashtableFromJson(this string json)
    { return BeltalixJson.jsonDecode(json) as IDictionary; }
}
