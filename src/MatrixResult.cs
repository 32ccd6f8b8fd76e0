/*
 * Shows a draw on twenty text fields. It first runs about 24 seconds of random four-digit numbers
 * (240 frames of 0.1 s), then shows the entries of results, which callers fill beforehand. Event
 * callbacks mark the end of the random phase, a missing result, and completion eight seconds after
 * the final numbers appear.
 */
using Assets.scripts.Games;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatrixResult : MonoBehaviour
{
    [HideInInspector] public List<string> results;
    [SerializeField] GameEventHandler EventCompleteListener;
    [SerializeField] List<Text> Result_Texts;
    public void StartMatrix_Random()
    {
        Static.Static_RuntimeVariable.LockUserInput = true;
        StartCoroutine(StartMatrix_Result());        
    }

    public IEnumerator StartMatrix_Result() {

        System.Random rnd = new System.Random();
        for (int ii = 0; ii < 240; ii++)
        {
            for (int i = 0; i < 20; i++)
            {
                // D4 pads with zeros, so 7 shows as "0007"; values run from 0 to 9999.
                Result_Texts[i].text = rnd.Next(10000).ToString("D4");
            }
            yield return new WaitForSeconds(.1f);
        }
        EventCompleteListener.Event_OnPreSpinCompleted();
        if (Static.Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static.Static_RuntimeVariable.Result_Data.Result))
        {
            EventCompleteListener.Event_OnNoResultFoundError();
            EventCompleteListener.Event_OnResultSpinCompleted();
            yield break;
        }

        for (int i = 0; i < 20; i++)
        {
            // Null or empty result data is checked above. results and Result_Texts both need at
            // least 20 entries.
            Result_Texts[i].text = results[i];
        }
        // The final numbers stay on screen for eight seconds before completion is reported.
        yield return new WaitForSeconds(8);
        EventCompleteListener.Event_OnResultSpinCompleted();
    }

    public void ResetCards() {
        for (int i = 0; i < 20; i++)
        {
            // Placeholders run from "00.." to "19..", one per field.
            Result_Texts[i].text = i.ToString("D2") + "..";
        }
    }
}
