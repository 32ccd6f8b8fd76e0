using Static;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class WinMsgBox : MonoBehaviour
{
    [SerializeField]
    public Text txtWinAmt;


    private AudioSource audioSource;

    private void OnEnable()
    {

        // ShowWinMsg activates the object first, so OnEnable has cached the source before it is
        // used.
        this.audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Display won inform
    /// </summary>
    public void ShowWinMsg(string WinAmt)
    {
        this.gameObject.SetActive(true);
        txtWinAmt.text = WinAmt;

        // An empty amount still shows the box, but without sound.
        if (!string.IsNullOrEmpty(WinAmt))
            audioSource.PlayOneShot(audioSource.clip);

        // A new message restarts the timer, so an earlier one does not hide it early.
        StopAllCoroutines();
        StartCoroutine(DisableAfterShow());
    }

    IEnumerator DisableAfterShow()
    {
        // Uses scaled time, so a zero timeScale keeps the box up.
        yield return new WaitForSeconds(Static_SettingsVariable.WinMsgShowTime);
        this.gameObject.SetActive(false);
    }
}
