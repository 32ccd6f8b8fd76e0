/*
 * Drives the login scene through start-up, sign-in and its dialogs, and checks what each step
 * leaves in Static_RuntimeVariable, on the server and on screen. Most tests begin with StartLogin.
 * StartLogin loads the scene, steps one frame so start-up can lock input, then waits for the
 * version check to release that lock. Tests that need the locked state load the scene themselves
 * instead. One wait first clears the static list it watches, so only this start-up can satisfy it.
 */
using System.Linq;
using Assets.scripts.Utility;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class LoginTests : Harness
{
    /// <summary>
    /// Looked up on every access, so after a scene reload it returns the newly loaded LoginScript
    /// rather than the earlier one.
    /// </summary>
    private LoginScript Login { get { return Object.FindObjectOfType<LoginScript>(); } }

    private void StartLogin()
    {
        Load(Static_FixedVariable.SceneName_Login);
        Player.Step(0.05f);   // Start locks input until the version check answers
        Until(() => !Static_RuntimeVariable.LockUserInput, "the version check");
    }

    [Fact]
    public void StartUp_ChecksVersion_StoresSettingsAndDraws_AndUnlocks()
    {
        // Cleared first so the wait below passes only once this start-up fills the list again.
        Static_RuntimeVariable.TodaysAllDrawList.Clear();
        StartLogin();
        Until(() => Static_RuntimeVariable.TodaysAllDrawList.Count > 0, "the draw list");
        // Equal server and running versions, 12 and 12, open no dialog, as the last assertion
        // checks.
        Assert.Contains("LoginScript/lblVersionInfo: Server Version: 12 | Running Version: 12", Screen());
        Assert.Contains(Static_RuntimeVariable.CommonSettings, s => s.Key == "CompanyName");
        Assert.False(Login.ErrorMsgBox.gameObject.activeSelf);
    }

    [Fact]
    public void StartUp_NewerServerVersion_OpensUpdateDialog_WhoseButtonOpensTheUpdater()
    {
        // Raising the server version above the running 12 makes start-up offer an update.
        Server.VersionID = 13;
        StartLogin();
        var box = Login.ErrorMsgBox;
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("New version available : 13", box.txtMessage.text);
        Assert.True(box.btnCancel.gameObject.activeSelf);   // not forced: the dialog can be closed

        // OK switches to the updater scene. A second step lets the updater show its wait text and
        // open the download URL, which Single requires to be opened exactly once.
        box.btnOk.onClick.Invoke();
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneName_Updater, SceneManager.GetActiveScene().name);
        Player.Step(0.05f);
        Assert.Contains("UpdateScript/textInfo: Please wait...", Screen());
        Assert.Equal(Static_ServiceVariable.DownloadURL_APK + Static_BrandVariable.ApkName, Player.OpenedUrls.Single());
    }

    [Fact]
    public void StartUp_ServerUnreachable_OpensNetworkDialog_WhoseButtonQuits()
    {
        // Points the service at an address nothing answers on, so the version check fails. The
        // lock is never released, so the scene is loaded directly instead of through StartLogin,
        // which would wait in vain.
        System.Environment.SetEnvironmentVariable("GAME_SERVICE_URL", "http://127.0.0.1:1/");
        Load(Static_FixedVariable.SceneName_Login);
        Until(() => Login.ErrorMsgBox.gameObject.activeSelf, "the network dialog");
        Assert.Equal(Static_FixedVariable.Error_Code_NetworkIssue, Login.ErrorMsgBox.txtCaption.text);
        // The lock stays on after the failure, so OK, which quits, is the way out.
        Assert.True(Static_RuntimeVariable.LockUserInput);

        Login.ErrorMsgBox.btnOk.onClick.Invoke();
        Assert.True(Player.QuitRequested);
    }

    [Fact]
    public void SignIn_StoresRetailer_RegistersVersion_LoadsCustomers_AndOpens20D()
    {
        StartLogin();
        Commands.Set("LoginScript/TextEmail", "R1001");
        Commands.Set("LoginScript/TextPassword", "pass1234");
        // Return signs in, and the test waits for the switch to the 20D scene rather than calling
        // LoginValidate.
        Input.PressKey(KeyCode.Return);
        Until(() => SceneManager.GetActiveScene().name == Static_FixedVariable.SceneName_GM_20D, "the 20D scene");

        Assert.Equal("R1001", Static_RuntimeVariable.Retailer_Data.Code);
        // The sign-in answer puts retailer 101 and the token into Common_Request, with 41 as its
        // game type.
        Assert.Equal(101, Static_RuntimeVariable.Common_Request.RetailerID);
        Assert.Equal(Static_RuntimeVariable.Retailer_Data.AuthToken, Static_RuntimeVariable.Common_Request.AuthToken);
        Assert.Equal(41, Static_RuntimeVariable.Common_Request.GameTypeID);
        // The server keeps the version the client registered at sign-in, here the running 12.
        Assert.Equal(12, Server.Retailers[0].VersionID);
        Until(() => Static_RuntimeVariable.CustomerList.Count == 3, "the customer list");
    }

    [Fact]
    public void SignIn_Refusals_ShowTheirPopups()
    {
        Load(Static_FixedVariable.SceneName_Login);
        Player.Step(0.05f);
        // Called one frame into start-up, before the version check has answered, so the lock is
        // still on and only the wait message shows.
        Login.LoginValidate();   // still locked by the version check
        Assert.Equal(Static_FixedVariable.Message_PleaseWait, Login.PopupDialog.txtMessage.text);

        Until(() => !Static_RuntimeVariable.LockUserInput, "the version check");
        Commands.Set("LoginScript/TextEmail", "R1001");
        Login.LoginValidate();
        // An empty password is refused at once, with no wait on the server.
        Assert.Equal(Static_FixedVariable.Error_Code_RequiredInput, Login.PopupDialog.txtMessage.text);

        Commands.Set("LoginScript/TextPassword", "wrong");
        Login.LoginValidate();
        Until(() => Login.PopupDialog.txtMessage.text == "Invalid retailer code or password", "the server's refusal");
        // A refused sign-in leaves Retailer_Data unset, its ID still 0.
        Assert.Equal(0, Static_RuntimeVariable.Retailer_Data.ID);

        Run(3);   // the popup hides itself
        Assert.False(Login.PopupDialog.gameObject.activeSelf);
        // After the popup closes, the scene is still the login scene.
        Assert.Equal(Static_FixedVariable.SceneName_Login, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SaveCredential_ComesBackOnTheNextStart_AndEmptyIsRefused()
    {
        StartLogin();
        // Both fields are empty here, so nothing is saved and the required-input message shows.
        Login.SaveCredential();
        Assert.Equal(Static_FixedVariable.Error_Code_RequiredInput, Login.PopupDialog.txtMessage.text);

        Commands.Set("LoginScript/TextEmail", "R1001");
        Commands.Set("LoginScript/TextPassword", "pass1234");
        Login.SaveCredential();
        Assert.Equal(Static_FixedVariable.Message_Saved, Login.PopupDialog.txtMessage.text);

        Player.Reset();   // a new run reads the file again
        Load(Static_FixedVariable.SceneName_Login);
        Player.Step(0.05f);
        // The saved pair fills both fields within the first frame of the new start.
        Assert.Equal("R1001", Login.TextEmail.text);
        Assert.Equal("pass1234", Login.TextPassword.text);
    }

    [Fact]
    public void CloseKey_Quits_EvenWhileLocked()
    {
        Load(Static_FixedVariable.SceneName_Login);
        Player.Step(0.05f);
        // Input is still locked here, one frame into start-up.
        Assert.True(Static_RuntimeVariable.LockUserInput);
        Input.PressKey(Static_Keyboard.Key_Close);
        Player.Step(0.05f);
        // The close key is honoured despite the lock.
        Assert.True(Player.QuitRequested);
    }

    [Fact]
    public void ErrorDialog_EachCategory_DoesWhatTheHandlerSays()
    {
        StartLogin();
        var box = Login.ErrorMsgBox;
        // The trailing true shows a cancel button beside OK; cancelling only hides the box.
        box.ShowError("caption", "details", ErrorSeverity.Info, "Ok", ErrorCategory.Info, true);
        Assert.Contains("LoginScript/ErrorMsgBox/txtCaption: caption", Screen());
        box.btnCancel.onClick.Invoke();
        Assert.False(box.gameObject.activeSelf);

        // Without that flag, OK on a Warning of the Info category hides the box and does not quit.
        box.ShowError("caption", "details", ErrorSeverity.Warning, "Ok", ErrorCategory.Info);
        box.btnOk.onClick.Invoke();
        Assert.False(box.gameObject.activeSelf);
        Assert.False(Player.QuitRequested);

        // Each quitting category gets a fresh player, scene table and login start, so a quit flag
        // set by one category cannot make the next one pass.
        foreach (var quitting in new[] { ErrorCategory.Server, ErrorCategory.Danger, ErrorCategory.Bug })
        {
            Player.Reset();
            SceneTable.Register();
            StartLogin();
            Login.ErrorMsgBox.ShowError("c", "d", ErrorSeverity.Danger, "Quit", quitting);
            Login.ErrorMsgBox.btnOk.onClick.Invoke();
            Assert.True(Player.QuitRequested, quitting + " quits");
        }
    }

    [Fact]
    public void DeviceID_IsStableAcrossRuns()
    {
        StartLogin();
        var first = Login.GetDeviceID();
        // Reloading the scene between the two reads shows the ID does not depend on the
        // LoginScript instance.
        Load(Static_FixedVariable.SceneName_Login);
        Assert.False(string.IsNullOrEmpty(first));
        Assert.Equal(first, Login.GetDeviceID());
    }
}
