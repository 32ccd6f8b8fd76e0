/*
 * Wraps a horse's Animator and switches its run flag on or off. The Animator is fetched in
 * OnEnable as well as in Start, since OnEnable runs first.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class Horses : MonoBehaviour
{
    Animator animator;

    public string HorseName;
    public string HorseID;

    public void Run()
    {
        animator.SetBool("run", true);
    }

    public void Idle()
    {
        animator.SetBool("run", false);
    }

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        animator = GetComponent<Animator>();
    }
}
