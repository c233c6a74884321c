/*
 * Three moments at which cloud save data can be synchronized.
 */
using UnityEngine;

public enum CloudSyncTimePoint
{
    UploadToCloud,
    LoginSuccess,
    DownloadServerData,
}
