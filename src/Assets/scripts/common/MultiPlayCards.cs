/*
 * Turns text typed into an InputField bet cell into a clamped Quantity, or passes a scanned ticket
 * number to the scene's GameController100D to claim it. Start finds that controller once and shows
 * ItemForView in the label and the placeholder. After each accepted edit the controller stores the
 * board data. Depending on game type, it may also copy that data to the family or to other
 * selected series before Quantity_Changed fires. Limits come per ChanceType from
 * Static_SettingsVariable, and warnings show through popupMsg.
 */
using Assets.scripts.Games;
using Static;
using Assets.scripts.Utility;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Assets.scripts.Common
{
    public class MultiPlayCards : MonoBehaviour
    {
        [SerializeField]
        public string Item;
        /// <summary>
        /// Display text only; CopyBoardToFamily is given Item instead.
        /// </summary>
        public string ItemForView;
        [SerializeField]
        public int RowPosition;
        [SerializeField]
        public int ColPosition;
        [SerializeField]
        public popupScript popupMsg;
        [SerializeField]
        public InputField txtCount;
        [SerializeField]
        public Text txtItem;
        [SerializeField]
        public bool ChangeItemTextColor;

        [SerializeField]
        public int Index;

        [SerializeField]
        public int ChanceType;

        private GameController100D maincontroller;

        public UnityEvent Quantity_Changed;

        public int Quantity { get; private set; }

        // Use this for initialization
        void Start()
        {
            // This can be null when the scene has no GameController100D, so the barcode,
            // family-copy and store paths check it.
            maincontroller = FindObjectOfType<GameController100D>();
            // txtCount is used here without a check, so a cell that has a label must also have its
            // input field.
            if (txtItem != null)
            {
                txtItem.text = ItemForView;
                txtCount.placeholder.GetComponent<Text>().text = ItemForView;
            }
        }

        public void Animate_Winner()
        {
        }

        public void Animate_Result()
        {

        }

        public void Animate_ClearAll()
        {
        }

        /// <summary>
        /// Applies the maximum but not the minimum, so a nonzero value below the minimum is kept.
        /// </summary>
        public void SetQuantityExclMin(int _qty)
        {
            SetQuantityInternal(_qty, true);
        }

        public void SetQuantity(int _qty)
        {
            SetQuantityInternal(_qty, false);
        }


        /// <summary>
        /// Example with a minimum of 10 and a maximum of 500: 700 becomes 500 with the exceeded
        /// warning, and 5 becomes 0 with the low warning unless skipMin keeps it. A value of -3
        /// becomes 0.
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
            // Writing without notify keeps this update from raising the field's change event.
            txtCount.SetTextWithoutNotify(Quantity == 0 ? "" : Quantity.ToString());
        }

        public void QntyText_Changed(string text)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                txtCount.text = string.Empty;
                return;
            }

            // Empty text makes text[0] throw; the empty catch lets it fall through to parsing,
            // which gives 0 and clears the cell.
            try
            {

                if (char.ToUpper(text[0]) == char.ToUpper(Static_Keyboard.Key_Barcode) && maincontroller != null)
                {
                    // Until the text also ends with the barcode key and is longer than two
                    // characters, the partial scan stays in the field and nothing is parsed.
                    if (text.Length > 2 && char.ToUpper(text[text.Length - 1]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                    {
                        maincontroller._txtTicketNo.text = text;
                        maincontroller.ToolsBtnClick_Claim();
                        txtCount.SetTextWithoutNotify(string.Empty);
                    }
                    return;
                }
            }
            catch (System.Exception)
            {
            }

            int result = 0;
            // Text that is not a number, or is out of int range, fails TryParse and leaves 0.
            int.TryParse(text, out result);
            SetQuantityInternal(result,true);
            if (Static_RuntimeVariable.SelectedGameType == GameType.G1D || Static_RuntimeVariable.SelectedGameType == GameType.Andar_Bahar || Static_RuntimeVariable.SelectedGameType == GameType.G220)
            {
                if (maincontroller != null) maincontroller.StoreBoardData();
                Quantity_Changed.Invoke();
                return;
            }

            if (maincontroller != null && maincontroller.checkFamily.isOn)
            {
                // Gets the parsed result, which differs from Quantity when the maximum or a
                // negative value was clamped.
                maincontroller.CopyBoardToFamily(Item, ChanceType, result);
            }

            if (maincontroller != null && Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
            {
                maincontroller.StoreBoardData();
                maincontroller.copyBoardToAnotherBoard(false);
            }
            else if (maincontroller != null)
            {
                maincontroller.StoreBoardData();
            }

            Quantity_Changed.Invoke();
        }


        public void RefreshText()
        {
            if (txtItem != null)
            {
                txtItem.text = ItemForView;
                txtCount.placeholder.GetComponent<Text>().text = ItemForView;
            }
        }

        public void FocusText()
        {
            txtCount.ActivateInputField();
        }
    }
}
