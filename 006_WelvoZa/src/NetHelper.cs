using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine.Networking;

/// <summary>
/// Blocking http calls for HTTPController's worker threads: each waits for the answer and returns
/// it with the error, if any.
/// </summary>
public static class NetHelper
{
    public static PostResult PostUrl(string url, Dictionary<string, string> headerDic, string body)
    {
        string text;
        string error;
        Send(url, UnityWebRequest.kHttpVerbPOST, headerDic, body, out text, out error);
        return new PostResult(text, error);
    }

    public static DeleteResult DeleteUrl(string url, string body, Dictionary<string, string> headerDic)
    {
        string text;
        string error;
        Send(url, UnityWebRequest.kHttpVerbDELETE, headerDic, body, out text, out error);
        return new DeleteResult(text, error);
    }

    private static void Send(string url, string method, Dictionary<string, string> headerDic, string body,
        out string text, out string error)
    {
        using (UnityWebRequest request = new UnityWebRequest(url, method))
        {
            request.downloadHandler = new DownloadHandlerBuffer();
            if (body != null)
            {
                request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body));
                request.SetRequestHeader("Content-Type", "application/json");
            }
            if (headerDic != null)
            {
                foreach (KeyValuePair<string, string> header in headerDic)
                {
                    request.SetRequestHeader(header.Key, header.Value);
                }
            }
            request.SendWebRequest();
            while (!request.isDone)
            {
                Thread.Sleep(10);
            }
            text = request.downloadHandler.text;
            error = request.isNetworkError || request.isHttpError ? request.error ?? ("HTTP " + request.responseCode) : null;
        }
    }
}

/// <summary>
/// Answer of a POST: the body text, and the error when the call failed.
/// </summary>
public class PostResult
{
    public string text;
    public string error;

    public PostResult(string text, string error)
    {
        this.text = text;
        this.error = error;
    }

    public string GetResult()
    {
        return text;
    }
}

/// <summary>
/// Answer of a DELETE: the body text, and the error when the call failed.
/// </summary>
public class DeleteResult
{
    public string text;
    public string error;

    public DeleteResult(string text, string error)
    {
        this.text = text;
        this.error = error;
    }

    public string GetResult()
    {
        return text;
    }
}
