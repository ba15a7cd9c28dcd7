/*
 * Implements a Java download-callback interface in C#, relaying completion, error and progress
 * reports for a file name to the three delegates supplied at construction. Each handler does
 * nothing when its delegate is null.
 */
using System;
using UnityEngine;

public class DownloadCallbackListenerProxy : AndroidJavaProxy
{
    /// <summary>
    /// Set only by the constructor and never replaced afterward.
    /// </summary>
    private Action<string> onFileDownloadComplete;
    
    private Action<string> onFileDownloadError;
    
    private Action<string, long, long> onFileDownloadProgress;

    public DownloadCallbackListenerProxy(Action<string> onFileDownloadComplete, Action<string> onFileDownloadError,
        Action<string, long, long> onDownloadProgress) : base("com.zalrero.miguutils.DownloadCallbackListener")
    {
        this.onFileDownloadComplete = onFileDownloadComplete;
        this.onFileDownloadError = onFileDownloadError;
        this.onFileDownloadProgress = onDownloadProgress;
    }

    public void OnFileDownloadComplete(string fileName)
    {
        if (onFileDownloadComplete != null)
        {
            onFileDownloadComplete(fileName);
        }
    }

    void OnDownloadError(string fileName)
    {
        if (onFileDownloadError != null)
        {
            onFileDownloadError(fileName);
        }
    }

    /// <summary>
    /// The int counts are widened implicitly to long to match the delegate's parameter types.
    /// </summary>
    void OnDownloadProgress(string fileName,int sofar,int total)
    {
        if (onFileDownloadProgress != null)
        {
            onFileDownloadProgress(fileName, sofar, total);
        }
    }
}
