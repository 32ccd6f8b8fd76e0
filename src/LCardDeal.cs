/*
 * Runs an animated card deal over the direct child cards of this object. It resets and shuffles
 * them, deals ten cards, then reads the shared result. It moves the matching card to a random slot
 * on the side named by the result's last character and deals up to that slot. Cards are addressed
 * by sibling order, and each card's Animator integer "position" selects 0 (reset) or 1 or 2 (the
 * two sides). Progress is reported through the event handler's pre-spin, no-result and result-spin
 * callbacks.
 */
using Assets.scripts.Games;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public class LCardDeal : MonoBehaviour
{
    /// <summary>
    /// True after ResetCards runs, and set false once a deal finishes its result stage.
    /// </summary>
    public bool IsReset { get; set; }

    /// <summary>
    /// Even sibling indices, which the dealing loops send to position 1; one is picked at random
    /// when the result ends with "B".
    /// </summary>
    List<int> positions_Bahar = new List<int>()
    {
        10,12,14,16,18,20,22,24
    };
    /// <summary>
    /// Odd sibling indices, which the dealing loops send to position 2; one is picked for any
    /// result not ending with "B".
    /// </summary>
    List<int> positions_Andar = new List<int>()
    {
        11,13,15,17,19,21,23,25
    };

    [SerializeField] private GameEventHandler EventCompleteListener;
    [SerializeField] private Animator winAnimator;
    [SerializeField] private AudioSource DealingSound;

    public void StartDeal(string playedItem)
    {
        // An empty played item skips the deal entirely, leaving input unlocked and the cards
        // untouched.
        if (string.IsNullOrEmpty(playedItem)) return;

        Static.Static_RuntimeVariable.LockUserInput = true;
        ResetCards();
        List<Transform> cards = GetComponentsInChildren<Transform>().Where(x => x.parent == transform).ToList();
        // Shuffles by moving each card (a direct child) to a random sibling index.
        for (int i = 0; i < cards.Count; i++)
        {
            // Random.Range with integers excludes the upper bound, so the index runs from 0 to
            // Count - 1.
            int randomIndex = Random.Range(0, cards.Count);
            cards[i].SetSiblingIndex(randomIndex);
        }
        // Cards whose number starts with the played item are moved to sibling index 51, behind the
        // cards dealt first.
        var result = GetComponentsInChildren<LuckyCardResult>().Where(x => x.CardNo.StartsWith(playedItem)).ToList();
        foreach (var itm in result) itm.transform.SetSiblingIndex(51);
        StartCoroutine(PreDealCard());
    }
    public IEnumerator PreDealCard()
    {
        yield return new WaitForSeconds(1);
        yield return new WaitForEndOfFrame();
        // Read after the end-of-frame wait so the list follows the shuffled order; index i here is
        // the i-th sibling.
        var _cards = GetComponentsInChildren<Animator>().OrderBy(x => x.transform.GetSiblingIndex()).ToList();
        for (int i = 0; i < 10; i++)
        {
            if (i % 2 == 0) _cards[i].SetInteger("position", 1);
            else _cards[i].SetInteger("position", 2);

            DealingSound.Play();
            yield return new WaitForSeconds(1);
        }
        // The pre-spin event fires after the first ten cards, before the result is read.
        EventCompleteListener.Event_OnPreSpinCompleted();
        string Result = string.Empty;
        if (Static.Static_RuntimeVariable.Result_Data != null) Result = Static.Static_RuntimeVariable.Result_Data.Result;
        if (string.IsNullOrEmpty(Result))
        {
            EventCompleteListener.Event_OnNoResultFoundError();
            EventCompleteListener.Event_OnResultSpinCompleted();
            yield break;
        }
        var stopPosition = 51;
        if (Result.EndsWith("B"))
        {
            System.Random rnd = new System.Random();
            stopPosition = positions_Bahar[rnd.Next(positions_Bahar.Count)];
        }
        else
        {
            System.Random rnd = new System.Random();
            stopPosition = positions_Andar[rnd.Next(positions_Andar.Count)];
        }
        Debug.Log(Result);
        Debug.Log(stopPosition);
        // The card whose number starts with the result minus its last two characters is placed at
        // the stop slot. For example, a Bahar pick of 14 makes the loop below deal indices 10 to
        // 14, five cards, ending on that card at position 1.
        GetComponentsInChildren<LuckyCardResult>().Where(x => x.CardNo.StartsWith(Result.Substring(0, Result.Length - 2))).FirstOrDefault().transform.SetSiblingIndex(stopPosition);

        // Re-read because moving the result card shifted the sibling order.
        _cards = GetComponentsInChildren<Animator>().OrderBy(x => x.transform.GetSiblingIndex()).ToList();
        for (int i = 10; i <= stopPosition; i++)
        {
            if (i % 2 == 0) _cards[i].SetInteger("position", 1);
            else _cards[i].SetInteger("position", 2);

            DealingSound.Play();
            yield return new WaitForSeconds(1);
        }
        // Only a result ending in "B" plays the win animation.
        if(Result.EndsWith("B"))
            winAnimator.SetTrigger("win");

        EventCompleteListener.Event_OnResultSpinCompleted();
        IsReset = false;
    }
    /// <summary>
    /// Clears any pending win trigger and returns every child Animator to position 0.
    /// </summary>
    public void ResetCards()
    {
        winAnimator.ResetTrigger("win");
        GetComponentsInChildren<Animator>().ToList().ForEach(x => { x.SetInteger("position", 0); });
        IsReset = true;
    }
}
