/*
 * Activates the card and writes the given draw time and result into their texts exactly as passed.
 */
using UnityEngine;
using UnityEngine.UI;
public class OldResultCardF3 : MonoBehaviour
{
    [SerializeField]
    public Text txtDrawTime;
    [SerializeField]
    public Text ResultText;
    public void Start()
    {

    }
    public void ShowResult(string _Result, string _DrawTime)
    {
        this.gameObject.SetActive(true);
        txtDrawTime.text = _DrawTime;
        ResultText.text = $"{_Result}";
    }
}
