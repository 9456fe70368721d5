/*
 * Sends a GET from a coroutine on a hidden host object made on first use, and calls back with the
 * finished request, failed or not.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class UnityWebRequestHelper : MonoBehaviour
{
    static UnityWebRequestHelper host;

    public static void Get(string url, Action<UnityWebRequest> callback)
    {
        if (host == null)
        {
            host = new GameObject("UnityWebRequestHelper").AddComponent<UnityWebRequestHelper>();
            DontDestroyOnLoad(host);
        }
        host.StartCoroutine(Send(UnityWebRequest.Get(url), callback));
    }

    static IEnumerator Send(UnityWebRequest request, Action<UnityWebRequest> callback)
    {
        yield return request.SendWebRequest();
        if (!string.IsNullOrEmpty(request.error))
        {
            Debug.Log(request.url + " : " + request.error);
        }
        callback(request);
    }
}
