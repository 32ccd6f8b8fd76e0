/*
 * Controller for the report scene. On Start it asks the report window to show report 0. The back
 * button, or the close or game-navigation key, returns to the scene for the currently selected
 * game type. System errors either send the user to the login scene or reload the current scene,
 * and the error dialog is then closed. Keyboard shortcuts are ignored while
 * Static_RuntimeVariable.LockUserInput is set.
 */
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.scripts.Pages
{
    class ReportScene : MonoBehaviour
    {
        [SerializeField]
        popupScript _PopupMessageBox;

        [SerializeField]
        ErrorMessageBox _ErrorDialog;

        [SerializeField]
        RetailerReport _ReportWindow;
        
        public void Start()
        {
            _ReportWindow.ShowReport(0);
        }

        public void ButtonClick_BackToGame()
        {
            // The selected game type is cast to its int id to look up the scene name.
            SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
        }

        public void OnSystemError_Handler(Utility.ErrorCategory errorCategory)
        {
            // Ethernet errors go back to login, Server and Danger reload the active scene, and any
            // other category only closes the dialog.
            switch (errorCategory)
            {
                case Utility.ErrorCategory.Ethernet:
                    SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                    break;
                case Utility.ErrorCategory.Server:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case Utility.ErrorCategory.Danger:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                default:
                    break;
            }

            // SceneManager.LoadScene finishes loading on the next frame, so the dialog still
            // exists when CloseError runs.
            _ErrorDialog.CloseError();
        }

        private void Update()
        {
            // Keys are inspected only on frames where some key went down.
            if (Input.anyKeyDown)
            {
                KeyboardFunction();
            }
        }

        private void KeyboardFunction()
        {
            if (Static_RuntimeVariable.LockUserInput)
                return;

            if (Input.GetKeyDown(Static_Keyboard.Key_Close) || Input.GetKeyDown(Static_Keyboard.Key_NavGame))
            {
                ButtonClick_BackToGame();
                return;
            }
        }
    }
}
