/*
 * Sends GET and POST requests through Unity's WWW class, each in a coroutine on this component,
 * and passes the response body to a callback as HTTPResponseCallback.json. Paths get the url field
 * as a prefix unless a FullUrl variant is used. The GET overloads that take a dictionary turn it
 * into a query string with HTTPData.GenerateURL. The component has to be in the scene, because
 * Instance only finds it and never creates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Torronor
{
public class HTTPClientMain : MonoBehaviour {
    private static HTTPClientMain ins;
    /// <summary>
    /// The result is cached once found. While no HTTPClientMain is loaded this returns null, and
    /// every access searches the scene again.
    /// </summary>
    public static HTTPClientMain Instance
    {
        get{

            if(ins == null)
                ins = GameObject.FindObjectOfType<HTTPClientMain>();

            return ins;


        }

    }

    /// <summary>
    /// Plain string concatenation with no separator added: url "base/" plus path "games" requests
    /// "base/games".
    /// </summary>
    public string url;

    /// <summary>
    /// When true, each response body is logged as a warning, tagged with urlPost. For dictionary
    /// GETs, urlPost already includes the query string.
    /// </summary>
    public bool debugLevel = false;



    public void POST(string urlPost,Dictionary<string,string> data,Action<HTTPResponseCallback> callback)
    {
        StartCoroutine(GetDataPost(urlPost,data,callback,false));

    }

    public void POSTFullUrl(string urlPost,Dictionary<string,string> data,Action<HTTPResponseCallback> callback)
    {
        StartCoroutine(GetDataPost(urlPost,data,callback,true));

    }

    public void GET(string urlPost,Action<HTTPResponseCallback> callback)
    {
        StartCoroutine(GetDataGet(urlPost,callback,false));    
    }

    public void GET(string urlPost,Dictionary<string,string> data,Action<HTTPResponseCallback> callback)
    {
        StartCoroutine(GetDataGet(urlPost,data,callback,false));
    }

    public void GETFullUrl(string urlPost,Action<HTTPResponseCallback> callback)
    {
        StartCoroutine(GetDataGet(urlPost,callback,true));

    }

    public void GETFullUrl(string urlPost,Dictionary<string,string> data,Action<HTTPResponseCallback> callback)
    {
        StartCoroutine(GetDataGet(urlPost,data,callback,true));

    }


    /// <summary>
    /// A null data dictionary sends an empty form. The callback gets only the body text, with no
    /// status or error, and is skipped entirely when it is null.
    /// </summary>
    IEnumerator GetDataPost(string urlPost,Dictionary<string,string> data,Action<HTTPResponseCallback> callback,bool IsFullUrl)
    {
        WWWForm form = new WWWForm();
        if(data != null)
        {
            foreach(KeyValuePair<string,string> d in data)
            {
                form.AddField(d.Key,d.Value);     
            }
            

        }


        WWW download = new WWW(IsFullUrl ? urlPost : (url+urlPost),form);

        yield return download;
        if (callback != null)
        {
             HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
            if(debugLevel)
                Debug.LogWarning("["+urlPost+"] : "+res.json);

            
            callback(res);

        }




    }   

    IEnumerator GetDataGet(string urlPost,Action<HTTPResponseCallback> callback,bool IsFullUrl )
    {


        WWW download = new WWW(IsFullUrl ? urlPost : (url+urlPost));

        yield return download;
        
        

        if (callback != null)
        {
            HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
            if(debugLevel)
                Debug.LogWarning("["+urlPost+"] : "+res.json);

            callback(res);
        }

    }

    /// <summary>
    /// The query string is added before the url prefix. So url "base/", urlPost "info" and {gameId:
    /// 7} request "base/info?gameId=7". data must not be null, because GenerateURL enumerates it.
    /// </summary>
    IEnumerator GetDataGet(string urlPost,Dictionary<string,string> data,Action<HTTPResponseCallback> callback,bool IsFullUrl)
    {
        
        urlPost = urlPost+HTTPData.GenerateURL(data);

            WWW download = new WWW(IsFullUrl ? urlPost : (url+urlPost));

        yield return download;
        
        

        if (callback != null)
        {
            HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
            if(debugLevel)
                Debug.LogWarning("["+urlPost+"] : "+res.json);

            callback(res);
        }

    }


}
}
