// The scene table: per scene name, the root components the scene holds and what its scene file
// sets by hand (sprite lists, inspector listeners, objects saved inactive). The rest of each scene
// is built by the stand-in engine's rule (stubs/UnityEngine/SceneManagement.cs).
using System;
using System.Linq;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneTable
{
    public static void Register()
    {
        SceneManager.Register(Static_FixedVariable.SceneName_Login, new SceneSpec
        {
            Roots = new[] { typeof(LoginScript) },
            Setup = scene =>
            {
                var login = scene.Get<LoginScript>();
                ErrorDialog(login.ErrorMsgBox, login.OnSystemError_Handler, login.CloseErrorDialog);
                login.PopupDialog.gameObject.SetActive(false);
            }
        });
        SceneManager.Register(Static_FixedVariable.SceneName_Updater, new SceneSpec { Roots = new[] { typeof(UpdateScript) } });

        SceneManager.Register(Static_FixedVariable.SceneName_Settings, new SceneSpec
        {
            Roots = new[] { typeof(Assets.scripts.Print.PrintHandler), typeof(GameSett), typeof(BluetoothToggle) },
            Setup = scene =>
            {
                var sett = scene.Get<GameSett>();
                // Each switch of the settings is its own, not the Bluetooth one.
                foreach (var f in typeof(GameSett).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Where(f => f.FieldType == typeof(ToggleButton)))
                    f.SetValue(sett, scene.Add<ToggleButton>(sett.transform, f.Name));
                var dialog = (ErrorMessageBox)typeof(GameSett).GetField("_ErrorDialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sett);
                ErrorDialog(dialog, c => dialog.CloseError(), dialog.CloseError);
                scene.Get<popupScript>().gameObject.SetActive(false);
            }
        });
        SceneManager.Register(Static_FixedVariable.scene_Password, new SceneSpec
        {
            Roots = new[] { typeof(PasswordChangeScript) },
            Setup = scene =>
            {
                var password = scene.Get<PasswordChangeScript>();
                ErrorDialog(password._ErrorDialog, c => password._ErrorDialog.CloseError(), password._ErrorDialog.CloseError);
                password._PopupMessageBox.gameObject.SetActive(false);
            }
        });
        GameScenes.Register();
        ReportScenes.Register();

        // Scenes with no scripts here: empty.
        foreach (var name in new[] {
            Static_FixedVariable.SceneNameByGameTypeID((int)GameType.G2D), Static_FixedVariable.SceneNameByGameTypeID((int)GameType.G4D),
            Static_FixedVariable.SceneName_GameSelection })
            SceneManager.Register(name, new SceneSpec());
    }

    /// <summary>The error dialog as its prefab has it: hidden, with blank art, its buttons wired to the scene's handlers.</summary>
    public static void ErrorDialog(ErrorMessageBox box, UnityEngine.Events.UnityAction<Assets.scripts.Utility.ErrorCategory> onButton, UnityEngine.Events.UnityAction onCancel)
    {
        box.PanelBGImages = Blank(4);
        box.IconList = Blank(12);
        box.BtnImages = Blank(8);
        box.btnOk.onClick.AddListener(box.ButtonDialog_Click);
        box.btnCancel.onClick.AddListener(box.ButtonCancel_Click);
        box.OnButton_Click.AddListener(onButton);
        box.OnButton_CancelClick.AddListener(onCancel);
        box.gameObject.SetActive(false);
    }

    /// <summary>Blank placeholder sprites: the art is not part of the scripts.</summary>
    public static Sprite[] Blank(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite("blank" + i)).ToArray();
    }
}
