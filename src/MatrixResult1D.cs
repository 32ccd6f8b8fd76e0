/*
 * Shows a single draw result on one text field. It stamps today's date and the draw time, then
 * flickers random codes and multipliers for about 24 seconds. After that it writes the shared
 * result, formatted by Prefix1D with the draw name, together with its jackpot multiplier.
 * Pre-spin, no-result and result-spin callbacks mark each stage, and completion comes three
 * seconds after the result appears.
 */
using Assets.scripts.Games;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatrixResult1D : MonoBehaviour
{
    [HideInInspector] public List<string> results;
    [SerializeField] GameEventHandler EventCompleteListener;

    [SerializeField] Text CurrentDate_Text;
    [SerializeField] Text DrawTime_Text;
    [SerializeField] Text Result_Texts;
    [SerializeField] Text JackpotX_Text;

    public void StartMatrix_Random()
    {
        Static.Static_RuntimeVariable.LockUserInput = true;
        StartCoroutine(StartMatrix_Result());        
    }

    public IEnumerator StartMatrix_Result() {

        CurrentDate_Text.text = DateTime.Now.ToString("dd-MM-yyyy");
        // Draw_Data is read without a null check, so it has to be set before the coroutine starts;
        // "hh:mm tt" gives a 12-hour time such as 03:30 PM.
        DrawTime_Text.text = Static.Static_RuntimeVariable.Draw_Data.DrawTime.ToString("hh:mm tt");

        System.Random rnd = new System.Random();
        for (int ii = 0; ii < 240; ii++)
        {
            // rnd.Next(65, 75) returns 65 to 74, so each code is one letter from A to J followed
            // by five zero-padded digits, such as C04213.
            Result_Texts.text = ((char)rnd.Next(65, 75)).ToString() + rnd.Next(100000).ToString("D5");
            // The upper bound is exclusive, so the flicker shows -1X through -10X.
            JackpotX_Text.text = "-" + rnd.Next(1, 11).ToString() + "X";
        yield return new WaitForSeconds(.1f);
        }
        EventCompleteListener.Event_OnPreSpinCompleted();
        // With no result, the error event fires and completion follows at once.
        if (Static.Static_RuntimeVariable.Result_Data == null || string.IsNullOrEmpty(Static.Static_RuntimeVariable.Result_Data.Result))
        {
            EventCompleteListener.Event_OnNoResultFoundError();
            EventCompleteListener.Event_OnResultSpinCompleted();
            yield break;
        }

        Result_Texts.text = Static.Static_Function.Prefix1D(Static.Static_RuntimeVariable.Result_Data.Result, Static.Static_RuntimeVariable.Draw_Data.DrawName);
        // The real multiplier replaces the random one, keeping the leading dash.
        JackpotX_Text.text = "-" +Static.Static_RuntimeVariable.Result_Data.JackpotMultiply;
        yield return new WaitForSeconds(3);
        EventCompleteListener.Event_OnResultSpinCompleted();
    }

    public void ResetCards() {        
        Result_Texts.text = ".." ;        
    }
}
