/*
 * When the update scene starts, it shows the wait message and opens the APK download URL, built
 * from the service base URL plus the brand's APK name.
 */
using Static;
using System.Collections;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class UpdateScript : MonoBehaviour
{
    [SerializeField] public Text textInfo;

    // Start is called before the first frame update
    void Start()
    {
        textInfo.text = Static_FixedVariable.Message_PleaseWait;
        StartCoroutine(OpenAPKLink());
    }

    void RunUpdaterApp()
    {
        string exePath = Path.Combine(System.Environment.CurrentDirectory, Static_BrandVariable.UpdaterName);

        if (File.Exists(exePath))
        {
            Process.Start(exePath);
        }
        else
        {
           textInfo.text = Static_FixedVariable.Error_Code_UpdaterMissing;
        }
    }
    IEnumerator OpenAPKLink()
    {
        string apkName = Static_BrandVariable.ApkName;
        Application.OpenURL(Static_ServiceVariable.DownloadURL_APK + apkName);
        // The coroutine ends right after opening the URL.
        yield return null;
    }

    public  void CloseApplication()
    {
        // Application.Quit has no effect when running in the Unity editor.
        Application.Quit();
    }
  
}
