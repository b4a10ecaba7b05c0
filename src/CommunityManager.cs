/*
 * Gives each install a short community code that other players can look it up by, and turns such a
 * code back into the underlying id. A GUID is created once and kept in PlayerPrefs.
 * getCommunityCode asks the public URL shortener to shorten the GUID and caches the result, while
 * getCommunityUUID asks the same service to expand a code. Both calls block, and both fall back to
 * locally derived values when the request fails.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class CommunityManager : MonoBehaviour
{
    /// <summary>
    /// Both features use the same port number.
    /// </summary>
    public const int Community_Port = 25002;
    public const int HiFriend_Port = 25002;

    private const string GoogleShorterURL_API_KEY_IOS = "YOUR_GOOGLE_API_KEY_IOS"; //IOS
    private const string GoogleShorterURL_API_KEY_AN = "YOUR_GOOGLE_API_KEY_ANDROID"; //AN
    /// <summary>
    /// Receives the text of the last exception caught in getCommunityCode.
    /// </summary>
    private static string friendListText = string.Empty;

    public static string getCommunityCode()
    {
        // A cached code is returned only if it has no '-', which rules out a stored full GUID.
        // Otherwise the code is rebuilt below.
        if (PlayerPrefs.HasKey("USER_UNIQUE_CODE") && !PlayerPrefs.GetString("USER_UNIQUE_CODE").Contains("-"))
        {
            return PlayerPrefs.GetString("USER_UNIQUE_CODE");
        }
        var API_KEY = string.Empty;
        if (Application.platform == RuntimePlatform.Android) API_KEY = GoogleShorterURL_API_KEY_AN;
        else if (Application.platform == RuntimePlatform.IPhonePlayer) API_KEY = GoogleShorterURL_API_KEY_IOS;

        // The GUID is created and saved only once; later calls reuse it.
        if (PlayerPrefs.GetString("USER_UNIQUE_ID") == string.Empty)
        {
            var guid = Guid.NewGuid();
            PlayerPrefs.SetString("USER_UNIQUE_ID", guid.ToString());
            PlayerPrefs.Save();
        }

        var uniqueId = PlayerPrefs.GetString("USER_UNIQUE_ID");
        if (uniqueId == string.Empty) return string.Empty;
        string postData = "{\"longUrl\": \"" + uniqueId + "\"}";
        // Starts as the GUID so that a failed request falls through to the fallback below.
        string returnValue = uniqueId;
        // This is a blocking HTTP call on the calling thread.
        // The shortener's host is a setting (URL_SHORTENER_HOST), as the game server's is.
        var httpWebRequest = (HttpWebRequest)WebRequest.Create("https://" + (Environment.GetEnvironmentVariable("URL_SHORTENER_HOST") ?? "www.googleapis.com") + "/urlshortener/v1/url?key=" + API_KEY);
        try
        {
            // Sends the body at once instead of first waiting for a 100-Continue reply.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            httpWebRequest.Method = "POST";

            // ASCII encodes one byte per character, so the character count equals the number of
            // bytes written below.
            httpWebRequest.ContentLength = postData.Length;
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Headers.Add("Cache-Control", "no-cache");

            using (Stream stream = httpWebRequest.GetRequestStream()) //Send data
            {
                byte[] arrBytes = System.Text.Encoding.ASCII.GetBytes(postData);
                stream.Write(arrBytes, 0, arrBytes.Length);
            }

            using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            using (var stream = httpResponse.GetResponseStream())
                using (var reader = new StreamReader(stream))
                {
                    string result = reader.ReadToEnd();
                    // If the pattern does not match, the value stays as the GUID.
                    var match = Regex.Match(result, "\"id\": ?\"(?<id>.+)\"");
                    if (match.Success) returnValue = match.Groups["id"].Value;
                }
        }
        catch (Exception ex)
        {
            friendListText = ex.ToString();
        }

        // Removes the short-link prefix and keeps only the code part of the returned id.
        returnValue = returnValue.Replace("http://goo.gl/", string.Empty);
        // A value still equal to the GUID means the request failed or did not match. The first
        // hyphen-separated group is used instead, e.g. "3f2a1b4c-..." gives "3f2a1b4c".
        if (returnValue == PlayerPrefs.GetString("USER_UNIQUE_ID")) returnValue = returnValue.Split('-')[0];
        PlayerPrefs.SetString("USER_UNIQUE_CODE", returnValue);
        return returnValue;
    }

    /// <summary>
    /// Expands a code back to its long URL with a GET request that passes the full short URL as the
    /// shortUrl parameter.
    /// </summary>
    public static string getCommunityUUID(string ConnumityCode)
    {
        // Used as the result if the request fails or no longUrl is found.
        string returnValue = "http://goo.gl/" + ConnumityCode;
        try
        {
            string API_KEY = string.Empty;
            if (Application.platform == RuntimePlatform.Android) API_KEY = GoogleShorterURL_API_KEY_AN;
            else if (Application.platform == RuntimePlatform.IPhonePlayer) API_KEY = GoogleShorterURL_API_KEY_IOS;
            var httpWebRequest = (HttpWebRequest)WebRequest.Create("https://www.googleapis.com/urlshortener/v1/url?key=" + API_KEY + "&shortUrl=" + returnValue);
            using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            using (var stream = httpResponse.GetResponseStream())
                using (var reader = new StreamReader(stream))
                {
                    string result = reader.ReadToEnd();
                    var match = Regex.Match(result, "\"longUrl\": ?\"(?<longUrl>.+)\"");
                    if (match.Success) returnValue = match.Groups["longUrl"].Value;
                }
        }
        catch (Exception)
        {
        }
        // Strips the scheme and every '/', e.g. the fallback for code "abc" becomes "goo.glabc".
        returnValue = returnValue.Replace("http://", string.Empty).Replace("/", string.Empty);
        return returnValue;
    }
}
