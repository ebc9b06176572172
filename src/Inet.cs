/*
 * Checks for a network connection by requesting a fixed web page and treating any non-empty text
 * as proof of a connection. GetHtmlFromUri does the request and returns empty text on failure, and
 * InternetEnabled turns that result into a bool.
 */
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;

class Inet
{
    public static bool InternetEnabled()
    {
        // Empty text comes from an exception or a status outside 2xx, and either case means
        // offline.
        return !GetHtmlFromUri("http://google.com").Equals(string.Empty);
    }

    static string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;

        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);

         try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Accepts codes 200 to 299.
                bool isSuccess = (int) resp.StatusCode < 300 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        // Only one read of up to 80 characters is made. Unfilled slots stay '\0'
                        // and are still appended, so every 2xx response gives an 80-character
                        // string.
                        char[] cs = new char[80];
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }

            }
        }
         catch
         {
             // Exceptions from the request, response or read all end here as empty text.
             return string.Empty;
         }
        return html;
    }
}
