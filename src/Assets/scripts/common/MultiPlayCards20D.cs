/*
 * Turns text typed into an InputField bet cell into a clamped Quantity, or passes a scanned ticket
 * number to the scene's GameController20D to claim it. Start looks up that controller once and
 * writes Item into the label and the placeholder. After each accepted edit the controller stores
 * the board data. For most game types, it may also copy the data to the family or to other
 * selected series, and then Quantity_Changed fires. Per-ChanceType limits come from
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
    public class MultiPlayCards20D : MonoBehaviour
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
        public InputField txtCount;
        [SerializeField]
        public Text txtItem;
        [SerializeField]
        public bool ChangeItemTextColor;

        [SerializeField]
        public int Index;

        /// <summary>
        /// Key passed to MinBetQuantiy and MaxBetQuantiy to choose this cell's limits.
        /// </summary>
        [SerializeField]
        public int ChanceType;

        private GameController20D maincontroller;

        public UnityEvent Quantity_Changed;

        public int Quantity { get; private set; }

        // Use this for initialization
        void Start()
        {
            // This can be null when the scene has no GameController20D, so the barcode,
            // family-copy and store paths check it.
            maincontroller = FindObjectOfType<GameController20D>();
            // txtCount is used without a check, so a cell with a label also needs its input field.
            if (txtItem != null)
            {
                txtItem.text = Item;
                txtCount.placeholder.GetComponent<Text>().text = Item;
            }
        }

        public void Animate_Winner()
        {
        }

        public void Animate_Result()
        {

        }

        /// <summary>
        /// These animation calls do nothing in this cell type.
        /// </summary>
        public void Animate_ClearAll()
        {
        }

        /// <summary>
        /// Clamps to the maximum only; a nonzero value under the minimum stays as given.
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
        /// Example with limits of 10 and 500: 900 becomes 500 with the exceeded warning; 4 becomes
        /// 0 with the low warning, or stays 4 when skipMin is set. Negative input becomes 0.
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
            txtCount.SetTextWithoutNotify(Quantity == 0 ? "" : Quantity.ToString());
        }

        public void QntyText_Changed(string text)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                // Locked input wipes whatever was typed, and nothing is stored.
                txtCount.text = string.Empty;
                return;
            }

            try
            {

                // An empty string throws at text[0]; the empty catch sends it on to parsing, which
                // yields 0 and clears the cell.
                if (char.ToUpper(text[0]) == char.ToUpper(Static_Keyboard.Key_Barcode) && maincontroller != null)
                {
                    // A scan counts only once it also ends with the barcode key and has more than
                    // two characters; until then the partial text is left in place.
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
            int.TryParse(text, out result);
            // Typing skips the minimum, so a value below it stays in the field rather than being
            // zeroed.
            SetQuantityInternal(result,true);
            // For these game types only the board is stored; copying to the family or to other
            // series is skipped.
            if (Static_RuntimeVariable.SelectedGameType == GameType.G1D || Static_RuntimeVariable.SelectedGameType == GameType.Andar_Bahar || Static_RuntimeVariable.SelectedGameType == GameType.G220)
            {
                if (maincontroller != null) maincontroller.StoreBoardData();
                Quantity_Changed.Invoke();
                return;
            }

            if (maincontroller != null && maincontroller.checkFamily.isOn)
            {
                // Receives the raw parsed value, not the clamped Quantity.
                maincontroller.CopyBoardToFamily(Item, ChanceType, result);
            }

            // The series count comes from Static_RuntimeVariable.G100D; with more than one series,
            // the stored board is then copied to the others.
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
                txtItem.text = Item;
                txtCount.placeholder.GetComponent<Text>().text = Item;
            }
        }

        public void FocusText()
        {
            txtCount.ActivateInputField();
        }
    }
}
