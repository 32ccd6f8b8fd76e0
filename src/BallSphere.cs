/*
 * Shows a result and its multiplier on the ball and plays its Coin and Fire animations through
 * Animator triggers. StopSpin clears RotateBall before it shows the result.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ball that shows the last result.
/// </summary>
[RequireComponent(typeof(Animator))]
public class BallSphere : MonoBehaviour
{
    [SerializeField] public Text txtResult;
    [SerializeField] public Text txtMultiply;

    public bool RotateBall { get; set; }

    public void SetLastResult(string result, string multiply)
    {
        txtResult.text = result;
        // A multiplier of "N" is shown as an empty text.
        txtMultiply.text = multiply != "N" ? multiply : string.Empty;
    }

    public void StopSpin(string result, string multiply)
    {
        RotateBall = false;
        SetLastResult(result, multiply);
    }

    public void Animate_Coin()
    {
        GetComponent<Animator>().SetTrigger("Coin");
    }

    public void Animate_Fire()
    {
        GetComponent<Animator>().SetTrigger("Fire");
    }
}
