/*
 * Holds a card number that LCardDeal matches by prefix against results.
 */
using UnityEngine;

public class LuckyCardResult : MonoBehaviour
{
    public string CardNo;
}
