/*
 * A chip with a fixed value that the player picks before placing bets. A left click makes it the
 * only chip whose Animator has Selected set, and stores its value in
 * Static_RuntimeVariable.SelectedChip; the bet cells add that value on each click. Start shows the
 * value and restores the highlight when it matches the stored selection. Hovering fires a trigger.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.scripts.Common
{
    [RequireComponent(typeof(AudioSource))]
    [ExecuteInEditMode]
    public class CasinoChip : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
    {
        [SerializeField]
        public int ChipValue;
        [SerializeField]
        public Text txtChipText;
        [SerializeField]
        public AudioClip ClipClick;

        private Animator m_Animator;
        private AudioSource audioSource;

        void Start()
        {
            txtChipText.text = ChipValue.ToString();
            m_Animator = gameObject.GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            if (ChipValue == Static.Static_RuntimeVariable.SelectedChip)
                m_Animator.SetBool("Selected", true);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            m_Animator.SetTrigger("MouseHover");
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Static.Static_RuntimeVariable.LockUserInput)
                return;
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                // Clears Selected on every active chip, this one included, before setting it here,
                // so exactly one stays highlighted.
                CasinoChip[] objects = FindObjectsOfType<CasinoChip>();
                foreach (CasinoChip chip in objects)
                {
                    chip.GetComponent<Animator>().SetBool("Selected", false);
                }
                m_Animator.SetBool("Selected", true);
                Static.Static_RuntimeVariable.SelectedChip = ChipValue;
                txtChipText.text = ChipValue.ToString() ;
                audioSource.PlayOneShot(ClipClick);
            }

        }
    }
}
