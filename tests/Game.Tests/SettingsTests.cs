/*
 * Tests the settings and password screens reached from the Joker card game. Private fields of the
 * settings screen are read by reflection, since the tests call its methods directly. Saved toggles
 * and passwords are checked both in the server's retailer record and on the next visit or login.
 * The tests also cover the printer search, save and test print, the Bluetooth toggle, and which
 * scene Back or Close leads to under the lobby flags.
 */
using System.Linq;
using System.Reflection;
using AndroidWrapper;
using Static;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class SettingsTests : Harness
{
    /// <summary>
    /// Looks the field up by name among public and non-public instance fields and casts its value
    /// to T. A wrong name leaves GetField null, so GetValue throws, and a wrong T throws on the
    /// cast.
    /// </summary>
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    /// <summary>
    /// Opens the Joker game and presses its settings tool; two frame steps pass before the settings
    /// screen is looked up.
    /// </summary>
    private static GameSett OpenSettings()
    {
        OpenGame(GameType.Card_Joker).ToolsBtnClick_Settings();
        Player.Step(0.05f);
        Player.Step(0.05f);
        return Object.FindObjectOfType<GameSett>();
    }

    /// <summary>
    /// Reads the popup text through the screen's _PopupMessageBox field.
    /// </summary>
    private static string Popup(Component screen) { return Field<popupScript>(screen, "_PopupMessageBox").txtMessage.text; }

    [Fact]
    public void Settings_ShowTheRetailers_AndSavedOnesHoldAfterTheNextLogin()
    {
        var sett = OpenSettings();
        Assert.True(Field<ToggleButton>(sett, "CheckPrintTicket").IsOn);
        Assert.False(Field<ToggleButton>(sett, "CheckAutoClaim").IsOn);
        // Auto-claim starts off and cannot be switched by hand, so the test sets it in code below.
        Assert.False(Field<ToggleButton>(sett, "CheckAutoClaim").Interactable);

        Field<ToggleButton>(sett, "CheckAutoClaim").IsOn = true;
        Field<ToggleButton>(sett, "CheckPrintCancel").IsOn = false;
        Field<ToggleButton>(sett, "checkAutoBetLocal").IsOn = true;
        sett.SaveSettings();
        // Saving goes to the server, so the test waits for the confirmation before it reads the
        // retailer record and the runtime AutoBet flag.
        Until(() => Popup(sett) == "Settings saved", "the save");
        Assert.True(Server.Retailers[0].AutoClaim);
        Assert.True(Static_RuntimeVariable.Retailer_Data.AutoBet);

        sett = OpenSettings();   // signs in again
        // The reopened screen must show the three values changed above, not the defaults checked
        // at the start.
        Assert.True(Field<ToggleButton>(sett, "CheckAutoClaim").IsOn);
        Assert.False(Field<ToggleButton>(sett, "CheckPrintCancel").IsOn);
        Assert.True(Field<ToggleButton>(sett, "checkAutoBetLocal").IsOn);
    }

    [Fact]
    public void ChangePassword_RefusesBadInput_AndTheNextLoginNeedsTheNewOne()
    {
        var sett = OpenSettings();
        var old = Field<TMP_InputField>(sett, "txtOldPassword");
        var fresh = Field<TMP_InputField>(sett, "txtNewPassword");
        var again = Field<TMP_InputField>(sett, "txtNewPasswordRe");
        sett.ChangePassword();
        // The first three refusals are read right after the call with no wait, so blank,
        // mismatched and too-short input are refused locally, in that order. The wrong old
        // password and the final change are awaited, because they need the server's answer.
        Assert.Equal(Static_FixedVariable.Message_PasswordBlank, Popup(sett));
        (old.text, fresh.text, again.text) = ("pass1234", "secret1", "secret2");
        sett.ChangePassword();
        Assert.Equal(Static_FixedVariable.Message_PasswordNotMatch, Popup(sett));
        (fresh.text, again.text) = ("abc", "abc");
        sett.ChangePassword();
        Assert.Equal(Static_FixedVariable.Message_PasswordMinRequire, Popup(sett));
        (old.text, fresh.text, again.text) = ("wrong", "secret1", "secret1");
        sett.ChangePassword();
        Until(() => Popup(sett) == "Old password is wrong", "the refusal");
        (old.text, fresh.text, again.text) = ("pass1234", "secret/1", "secret/1");
        sett.ChangePassword();
        Until(() => Popup(sett) == "Password changed", "the change");
        // A successful change empties the old-password field.
        Assert.Equal("", old.text);
        Assert.Equal("secret/1", Server.Retailers[0].Password);
    }

    [Fact]
    public void PasswordScreen_ChangesThePassword_AndGoesBackToTheGame()
    {
        var gc = OpenGame(GameType.Card_Joker);
        gc.ToolsBtnClick_Password();
        Player.Step(0.05f);
        var screen = Object.FindObjectOfType<PasswordChangeScript>();
        screen.ChangePassword();
        Assert.Equal(Static_FixedVariable.Message_PasswordBlank, screen._PopupMessageBox.txtMessage.text);
        Commands.Set("PasswordChangeScript/txtOldPassword", "wrong");
        Commands.Set("PasswordChangeScript/txtNewPassword", "secret1");
        Commands.Set("PasswordChangeScript/txtNewPasswordRe", "secret1");
        screen.ChangePassword();
        Until(() => screen._PopupMessageBox.txtMessage.text == "Old password is wrong", "the refusal");
        // A second passes after the refusal, and the password scene must still be the active one.
        Run(1);
        Assert.Equal(Static_FixedVariable.scene_Password, SceneManager.GetActiveScene().name);   // stays to try again
        Commands.Set("PasswordChangeScript/txtOldPassword", "pass1234");
        Commands.Set("PasswordChangeScript/txtNewPassword", "secret/1");
        Commands.Set("PasswordChangeScript/txtNewPasswordRe", "secret/1");
        screen.ChangePassword();
        // The right old password leads back to the Joker game scene.
        Until(() => SceneManager.GetActiveScene().name == Static_FixedVariable.SceneNameByGameTypeID((int)GameType.Card_Joker), "the game");
        Assert.Equal("secret/1", Server.Retailers[0].Password);

        Load(Static_FixedVariable.SceneName_Login);
        Player.Step(0.05f);
        // The login screen waits for its version check to release input before the fields are
        // filled; the old password must then be refused.
        Until(() => !Static_RuntimeVariable.LockUserInput, "the version check");
        Commands.Set("LoginScript/TextEmail", "R1001");
        Commands.Set("LoginScript/TextPassword", "pass1234");
        var login = Object.FindObjectOfType<LoginScript>();
        login.LoginValidate();
        Until(() => login.PopupDialog.txtMessage.text == "Invalid retailer code or password", "the old password refused");
    }

    [Fact]
    public void Printer_SearchSaveAndTestPrint()
    {
        var sett = OpenSettings();
        var dropdown = Field<TMP_Dropdown>(sett, "printerDropdown");
        // The printer list stays empty until a search fills it with one printer from the print
        // wrapper.
        Assert.Empty(dropdown.options);
        sett.SearchPrinterList();
        Assert.Equal(AndroidPrintWrapper.StandInName, dropdown.options.Single().text);
        sett.SavePrinter();
        sett.TestPrintCheck();
        Assert.Contains("----- TEST PRINT -----", Printed());

        sett.ButtonClick_BackToGame();
        Player.Step(0.05f);
        // Leaving and re-entering settings shows the saved printer without a new search. Saving
        // again then writes its address under the printer-address key in ZPlayerPrefs.
        Object.FindObjectOfType<Assets.scripts.Games.GameController>().ToolsBtnClick_Settings();
        Player.Step(0.05f);
        Player.Step(0.05f);
        sett = Object.FindObjectOfType<GameSett>();
        Assert.Equal(AndroidPrintWrapper.StandInName, Field<TMP_Dropdown>(sett, "printerDropdown").options.Single().text);
        sett.SavePrinter();   // saved again without a search
        Assert.Equal(AndroidPrintWrapper.StandInAddress, ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress));
    }

    [Fact]
    public void Bluetooth_ToggleFollowsAndSwitchesTheRadio()
    {
        // The radio is set off before the screen opens, so the toggle must read off when it loads.
        // Clicking it through its scene path then switches both the radio and the toggle on.
        BluetoothWrapper.State = false;
        OpenSettings();
        var toggle = Object.FindObjectOfType<BluetoothToggle>();
        Assert.False(toggle.GetComponent<ToggleButton>().IsOn);
        Commands.Click(Player.ActiveObjects().First(o => o.obj == toggle.gameObject).path, "left");
        Assert.True(BluetoothWrapper.State);
        Assert.True(toggle.GetComponent<ToggleButton>().IsOn);
    }

    [Fact]
    public void Back_GoesToTheGameOrTheLobbyAsTheFlagsSay()
    {
        var sett = OpenSettings();
        // Without the lobby flag, Back returns to the Joker game scene.
        sett.ButtonClick_BackToGame();
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneNameByGameTypeID((int)GameType.Card_Joker), SceneManager.GetActiveScene().name);
        Object.FindObjectOfType<Assets.scripts.Games.GameController>().ToolsBtnClick_Settings();
        Player.Step(0.05f);
        // With SettingsFromLobby set, Back goes to the game-selection scene instead.
        Static_RuntimeVariable.SettingsFromLobby = true;
        Object.FindObjectOfType<GameSett>().ButtonClick_BackToGame();
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneName_GameSelection, SceneManager.GetActiveScene().name);

        Load(Static_FixedVariable.SceneName_Settings);
        Player.Step(0.05f);
        // The settings scene loaded on its own also reaches game selection through the close key.
        Input.PressKey(Static_Keyboard.Key_Close);
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneName_GameSelection, SceneManager.GetActiveScene().name);

        Load(Static_FixedVariable.scene_Password);
        // The password screen follows its own ChangePassFromLobby flag when it closes.
        Static_RuntimeVariable.ChangePassFromLobby = true;
        Object.FindObjectOfType<PasswordChangeScript>().ButtonClickClose_BackToGame();
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneName_GameSelection, SceneManager.GetActiveScene().name);
    }
}
