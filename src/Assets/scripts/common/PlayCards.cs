/*
 * A clickable bet cell. A left click adds the shared SelectedChip value to Quantity within
 * per-ChanceType limits, a right click takes it away, and erase mode or a half-second hold clears
 * the cell. Pointer down starts a timer for OnLongPress. Pointer up cancels it and, unless the
 * hold already fired, runs ClickEvent for the pressed button. Each change updates txtCount, the
 * Animator's PlayCount, and the label's position and colour, plays a sound and raises
 * Quantity_Changed. SetQuantity lets other code set the value directly, including other cells
 * under RestrictToSingleItem.
 */
using Assets.scripts.Games;
using Static;
using Assets.scripts.Utility;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.scripts.Common
{
    [RequireComponent(typeof(AudioSource))]
    [RequireComponent(typeof(Animator))]
    public class PlayCards : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
    {
        [SerializeField]
        public string Item;
        [SerializeField]
        public int RowPosition;
        [SerializeField]
        public int ColPosition;
        [SerializeField]
        public popupScript popupMsg;
        [SerializeField]
        public Text txtCount;
        [SerializeField]
        public Text txtItem;
        [SerializeField]
        public float ItemPaddingUpward;
        [SerializeField]
        public float ItemPaddingLeft;
        [SerializeField]
        public int ChanceType = 1;

        [SerializeField]
        public int TabLocation;
        [SerializeField]
        public AudioClip clipClick;
        [SerializeField]
        public AudioClip clipRightClick;
        [SerializeField]
        public string customTag;
        [SerializeField]
        public bool ChangeItemTextColor;
        /// <summary>
        /// These two flags gate both setting and resetting the Winner and Result triggers.
        /// </summary>
        [SerializeField]
        public bool ShowWinnerAnimation = true;
        [SerializeField]
        public bool ShowResultAnimation = true;
        /// <summary>
        /// Left empty, hovering plays no animation.
        /// </summary>
        [SerializeField]
        private string HoverAnmTrigger = string.Empty;

        public int QntyMultiplier = 10;

        private Animator m_Animator;
        private AudioSource audioSource;

        [SerializeField]
        public bool RestrictToSingleItem;

        private GameController maincontroller;

        public UnityEvent Quantity_Changed;

        public int Quantity { get; set; }

        /// <summary>
        /// Seconds a press must last to count as a long press.
        /// </summary>
        private float holdTime = 0.5f;
        /// <summary>
        /// Set by OnLongPress so that the following pointer up does not also count as a click.
        /// </summary>
        private bool held;
        /// <summary>
        /// Label position captured in Start; restored when the cell is emptied.
        /// </summary>
        private Vector3 ItemBeginPosition;

        [SerializeField]
        private int PopupMultiply;
        [SerializeField]
        private GameObject PopupMultiplyObject;

        /// <summary>
        /// Shows the low-limit warning for left clicks; the maximum warning and SetQuantity use
        /// popupMsg.
        /// </summary>
        [SerializeField]
        public popupScript _MinimumBetMsg;


        // Use this for initialization
        void Start()
        {
            m_Animator = gameObject.GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            maincontroller = FindObjectOfType<GameController>();
            if (txtItem != null)
            {
                ItemBeginPosition = txtItem.transform.localPosition;
            }
        }

        void OnEnable()
        {
            // On the first enable Start has not run yet, so m_Animator is still null and ?. skips
            // the call; on later enables this pushes the stored count back to the Animator.
            if (Quantity > 0)
                m_Animator?.SetInteger("PlayCount", Quantity);
        }

        public void Animate_Winner()
        {
            if (ShowWinnerAnimation)
            {
                m_Animator?.SetTrigger("Winner");
            }
        }

        public void Animate_Result()
        {
            if (ShowResultAnimation)
            {
                m_Animator?.SetTrigger("Result");
            }
        }

        /// <summary>
        /// Only the Click trigger is reset; quantity and other triggers are left as they are.
        /// </summary>
        public void Animate_ClearAll()
        {
            m_Animator?.ResetTrigger("Click");
        }

        public void SetQuantityExclMin(int _qty)
        {
            SetQuantityInternal(_qty, true);
        }

        public void SetQuantity(int _qty)
        {
            SetQuantityInternal(_qty, false);
        }

        /// <summary>
        /// Example with limits of 10 and 500: 600 becomes 500 with a warning; 5 becomes 0 unless
        /// skipMin keeps it. Pending Winner and Result triggers are cleared so they do not fire
        /// after the value is set.
        /// </summary>
        private void SetQuantityInternal(int _qty, bool skipMin)
        {
            Quantity = (_qty < 0) ? 0 : _qty;
            if (Quantity > Static_SettingsVariable.MaxBetQuantiy(ChanceType))
            {
                Quantity = Static_SettingsVariable.MaxBetQuantiy(ChanceType);
                popupMsg.ShowPopup(Static_FixedVariable.Message_LimitExceeded, ErrorSeverity.Warning, 2);
            }
            if (!skipMin && (Quantity > 0 && Quantity < Static_SettingsVariable.MinBetQuantiy(ChanceType)))
            {
                Quantity = 0;
                popupMsg.ShowPopup(Static_FixedVariable.Message_LimitLow, ErrorSeverity.Warning, 2);
            }
            if (ShowWinnerAnimation)
            {
                m_Animator?.ResetTrigger("Winner");
            }
            if (ShowResultAnimation)
            {
                m_Animator?.ResetTrigger("Result");
            }
            txtCount.text = (Quantity == 0) ? "" : Quantity.ToString();
            m_Animator?.SetInteger("PlayCount", Quantity);
        }


        public void OnPointerDown(PointerEventData eventData)
        {
            held = false;
            // Invoke takes the method by name, so this string must match OnLongPress.
            Invoke("OnLongPress", holdTime);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CancelInvoke("OnLongPress");
            // Released before 0.5 s, the timer is cancelled and the button acts as a click; after
            // that, held is true and the release does nothing.
            if (!held)
                ClickEvent(eventData.button);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Leaving the cell before the hold completes cancels the clear; held stays false.
            CancelInvoke("OnLongPress");
        }

        void OnLongPress()
        {
            held = true;
            // A long press arrives as a left click flagged longPress, which only clears the cell.
            ClickEvent(PointerEventData.InputButton.Left, true);
        }

        private void ClickEvent(PointerEventData.InputButton btn, bool longPress = false)
        {
            if (Static_RuntimeVariable.LockUserInput)
                return;


            // A left click in erase mode or a long press only clears the cell (below): it adds no
            // chip, so the restriction leaves the other cells as they are.
            if (btn == PointerEventData.InputButton.Left && !Static_RuntimeVariable.EraseModeEnabled && !longPress)
            {

                // Zeroes every other cell that has chips before adding to this one.
                if (RestrictToSingleItem)
                    SingleItemRestrict();
                // Example: Quantity 20 plus SelectedChip 10 gives 30; with a maximum of 25 it is
                // cut to 25 and warned.
                Quantity += Static_RuntimeVariable.SelectedChip;
                if (Quantity > Static_SettingsVariable.MaxBetQuantiy(ChanceType))
                {
                    Quantity = Static_SettingsVariable.MaxBetQuantiy(ChanceType);
                    popupMsg.ShowPopup(Static_FixedVariable.Message_LimitExceeded, ErrorSeverity.Warning, 2);
                }

                // Checked after adding, so a first click with chip 5 against a minimum of 10 gives
                // 5, which is then zeroed with a warning.
                if (Quantity > 0 && Quantity < Static_SettingsVariable.MinBetQuantiy(ChanceType))
                {
                    Quantity = 0;
                    _MinimumBetMsg.ShowPopup(Static_FixedVariable.Message_LimitLow, ErrorSeverity.Warning, 2);
                }

                txtCount.text = (Quantity == 0) ? "" : Quantity.ToString();
                m_Animator?.SetInteger("PlayCount", Quantity);
                audioSource.PlayOneShot(clipClick);

                // The label moves by the padding offsets only when ItemPaddingUpward is nonzero;
                // ItemPaddingLeft alone moves nothing.
                if (txtItem != null && ItemPaddingUpward != 0 && Quantity != 0)
                    txtItem.transform.localPosition = new Vector3(ItemBeginPosition.x + ItemPaddingLeft, ItemBeginPosition.y + ItemPaddingUpward, ItemBeginPosition.z);
                if (txtItem != null && ChangeItemTextColor && Quantity != 0)
                    txtItem.color = Color.white;

                Quantity_Changed.Invoke();
            }
            if (btn == PointerEventData.InputButton.Right)
            {
                if (Quantity > 0)
                {
                    // Removes at most what is there: Quantity 30 with chip 50 gives 0, and with
                    // chip 10 gives 20.
                    Quantity -= Mathf.Clamp(Static_RuntimeVariable.SelectedChip, 0, Quantity);
                }
                // A remainder under the minimum is zeroed silently; with a minimum of 25, 20
                // becomes 0.
                if (Quantity > 0 && Quantity < Static_SettingsVariable.MinBetQuantiy(ChanceType))
                {
                    Quantity = 0;
                }
                txtCount.text = (Quantity == 0) ? "" : Quantity.ToString();
                m_Animator?.SetInteger("PlayCount", Quantity);
                audioSource.PlayOneShot(clipRightClick);
                // The label returns to its start only when the cell is empty.
                if (txtItem != null && ItemPaddingUpward != 0 && Quantity == 0)
                    txtItem.transform.localPosition = ItemBeginPosition;
                if (txtItem != null && ChangeItemTextColor && Quantity == 0)
                    txtItem.color = Color.black;


                Quantity_Changed.Invoke();

            }
            // Because && binds tighter than ||, this means (left and erase mode) or longPress.
            if ((btn == PointerEventData.InputButton.Left) && Static_RuntimeVariable.EraseModeEnabled || longPress)
            {
                // Clears the cell whatever its amount, and restores the label even if it was
                // already empty.
                if (Quantity > 0)
                {
                    Quantity = 0;
                }
                if (Quantity > 0 && Quantity < Static_SettingsVariable.MinBetQuantiy(ChanceType))
                {
                    Quantity = 0;
                }
                txtCount.text = (Quantity == 0) ? "" : Quantity.ToString();
                m_Animator?.SetInteger("PlayCount", Quantity);
                audioSource.PlayOneShot(clipRightClick);
                if (txtItem != null && ItemPaddingUpward != 0)
                    txtItem.transform.localPosition = ItemBeginPosition;
                if (txtItem != null && ChangeItemTextColor)
                    txtItem.color = Color.black;


                Quantity_Changed.Invoke();

            }

            // Both paths raise the event, so every call that passes the lock raises it here,
            // including a middle click that changes nothing.
            if (Static_RuntimeVariable.SelectedGameType != GameType.Andar_Bahar)
            {
                Quantity_Changed.Invoke();
                return;
            }
            Quantity_Changed.Invoke();

        }

        /// <summary>
        /// Cells are matched by Item string, so cells sharing this Item keep their chips; the
        /// others go through SetQuantity(0).
        /// </summary>
        private void SingleItemRestrict()
        {
            if (!RestrictToSingleItem)
                return;

            PlayCards[] allPlaycards = FindObjectsOfType<PlayCards>();
            if (allPlaycards != null)
            {
                // ToList takes a snapshot before ForEach changes the quantities that the filter
                // reads.
                allPlaycards.Where(x => x.Quantity > 0 && x.Item != Item).ToList().ForEach(x =>
                {
                    x.SetQuantity(0);
                });
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!string.IsNullOrEmpty(HoverAnmTrigger))
                m_Animator?.SetTrigger(HoverAnmTrigger);
        }

        /// <summary>
        /// Replaces the label with what Static_Function.Prefix1D builds from Item and drawName.
        /// </summary>
        public void PrefixSet(string drawName)
        {
            if (txtItem != null)
            {
                txtItem.text = Static_Function.Prefix1D(Item, drawName);
            }
        }
    }
}
