/*
 * Decides at startup whether the Android main expansion (OBB) file must be fetched before the
 * "Load" level. Off Android, or when no expansion path or an existing main OBB path is reported,
 * it loads that level at once. Otherwise it calls GooglePlayDownloader.FetchOBB.
 */
using UnityEngine;

public class PreLoadUI : MonoBehaviour
{
    public TextMesh showTxt;

    bool needLoadedOBB = false;

    void Awake()
    {
        CheckOBB();
    }

    void CheckOBB()
    {
        if (GooglePlayDownloader.RunningOnAndroid())
        {
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            if (expPath == null)
            {
                LoadFirstLvl();
                return;
            }
            else
            {
                string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

                if (mainPath == null)
                {
                    GooglePlayDownloader.FetchOBB();
                }
                else
                {
                    LoadFirstLvl();
                }
            }
        }
        else
        {
            LoadFirstLvl();
        }
    }

    public void DownLoadCompleted(string param)
    {
        Debug.LogError("DownLoadCompletedDownLoadCompletedDownLoadCompleted  " + param);
        // Rechecks instead of loading directly, so if the main OBB path is still missing after a
        // finished download, another fetch starts.
        CheckOBB();
    }

    public void DownLoading(string param)
    {
        Debug.LogError("DownLoadingDownLoading  " + param);
    }

    public void DownLoadingMsg(string param)
    {
        Debug.LogError("DownLoadingMsgDownLoadingMsg  " + param);
    }

    void LoadFirstLvl()
    {
        GameUtils.LoadLevel("Load");
    }
}
