/*
 * Runs the result history scene. Start opens the result window. The back button and the close and
 * game-navigation keys reload the scene of the selected game type. OnSystemError_Handler receives
 * the error dialog's category, loads the login scene or reloads the current scene for some
 * categories, and then closes the dialog.
 */
using UnityEngine;

using UnityEngine.UI;
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using ErrorCategory = Assets.scripts.Utility.ErrorCategory;
using ErrorSeverity = Assets.scripts.Utility.ErrorSeverity;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class ResultScene : MonoBehaviour
{
    [SerializeField]
    private popupScript _PopupMessageBox;

    [SerializeField]
    private ErrorMessageBox _ErrorDialog;

    [SerializeField]
    private ResultHistory _ResultWindow;

    public void Start()
    {
        _ResultWindow.ShowResultWindow();
    }

    public void ButtonClick_BackToGame()
    {
        SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
    }
    /// <summary>
    /// Ethernet goes to login, while Server and Danger reload the active scene. The other listed
    /// categories, and unlisted ones such as Info, Bug and Mail, only close the dialog.
    /// </summary>
    public void OnSystemError_Handler(Assets.scripts.Utility.ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case Assets.scripts.Utility.ErrorCategory.Ethernet:
                SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_Login);
                break;
            case Assets.scripts.Utility.ErrorCategory.Server:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case Assets.scripts.Utility.ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case Assets.scripts.Utility.ErrorCategory.Warning:
                break;
            case Assets.scripts.Utility.ErrorCategory.Printer:
                break;
            case Assets.scripts.Utility.ErrorCategory.Password:
                break;
            case Assets.scripts.Utility.ErrorCategory.Update:
                break;
            case Assets.scripts.Utility.ErrorCategory.Gift:
                break;
            case Assets.scripts.Utility.ErrorCategory.Settings:
                break;
        }        

        // The dialog is closed after every branch, including the ones that call LoadScene, since
        // LoadScene does not finish the switch within this call.
        _ErrorDialog.CloseError();
    }

    private void Update()
    {
        // Key checks run only on frames where some key went down, instead of every frame.
        if (Input.anyKeyDown)
            KeyboardFunction();
    }

    private void KeyboardFunction()
    {
        // While input is locked by shared runtime state, keys do nothing here.
        if (Static.Static_RuntimeVariable.LockUserInput) return;

        // Either key goes back to the game, the same as the on-screen button.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Close) ||
            Input.GetKeyDown(Static.Static_Keyboard.Key_NavGame))
        {
            ButtonClick_BackToGame();
            return;
        }
    }
}
