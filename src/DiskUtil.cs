/*
 * Reports how many bytes are free on the filesystem that holds the app's persistent data.
 */
using UnityEngine;

public class DiskUtil : MonoBehaviour
{
    // 여유 공간 구하고 반환
    public static long GetDiskSpace()
    {
        long DiskSpace = 0;

        using AndroidJavaObject externalStorageState = new AndroidJavaObject("android.os.StatFs", Application.persistentDataPath);

        DiskSpace = externalStorageState.Call<long>("getAvailableBytes");

        return DiskSpace;
    }
}
