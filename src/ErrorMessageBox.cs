/*
 * A reusable modal dialog. ShowError activates it and styles the panel, the caption and message
 * colour, and the OK button sprites by severity. It also picks an icon by category and fills the
 * caption, message and button texts. It stores the category so that a later OK click can report it
 * through OnButton_Click to whatever handler the inspector wires up. The Cancel button shows only
 * on request and raises a parameterless event. CloseError only deactivates the object and resets
 * nothing, so the next ShowError overwrites every value it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Assets.scripts.Utility;

public class ErrorMessageBox : MonoBehaviour
{
    /// <summary>
    /// The caption and message share one colour per severity, chosen in ShowError alongside the
    /// matching panel and button sprites.
    /// </summary>
    private Color InfoColor = new Color(0f, 0.2458656f, 0.4433962f);
    private Color WarningColor = new Color(0.5283019f, 0.3126312f, 0f);
    private Color SuccessColor = new Color(0f, 0.4150943f, 0.002070967f);
    private Color DangerColor = new Color(0.4431373f, 0.008955574f, 0f);

    [SerializeField]
    public Image DialogPanelRenderer;

    [SerializeField]
    public Image IconRenderer;

    [SerializeField]
    public Sprite[] PanelBGImages;

    [SerializeField]
    public Text txtMessage;

    [SerializeField]
    public Text txtCaption;

    [SerializeField]
    public Text txtButtonText;

    /// <summary>
    /// Indexed 0 to 11 in the order of the category switch in ShowError (Ethernet first, Settings
    /// last), so it needs twelve sprites.
    /// </summary>
    [SerializeField]
    public Sprite[] IconList;

    /// <summary>
    /// Normal and highlighted sprites in pairs per severity: Info 0/1, Warning 2/3, Danger 4/5,
    /// Success 6/7, so it needs at least eight entries.
    /// </summary>
    [SerializeField]
    public Sprite[] BtnImages;

    [SerializeField]
    public Button btnOk;

    public Button btnCancel;

    [SerializeField]
    public UnityEventError OnButton_Click;

    public UnityEvent OnButton_CancelClick;

    /// <summary>
    /// Written by ShowError and read by ButtonDialog_Click, so a click always reports the category
    /// of the most recently shown dialog.
    /// </summary>
    private ErrorCategory SelectedErrorCategory;

    /// <summary>
    /// A non-generic subclass, so Unity can serialize the event and list its listeners in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class UnityEventError : UnityEvent<ErrorCategory>
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void CloseError()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The object is activated first, so the dialog appears even if it was hidden by CloseError;
    /// the texts are written last, after the styling.
    /// </summary>
    public void ShowError(string errorCaption, string errorDetails, ErrorSeverity severity, string btnText, ErrorCategory errorCategory, bool showCloseButton = false)
    {
        this.gameObject.SetActive(true);
        SelectedErrorCategory = errorCategory;

        // With the default false, the Cancel button is hidden and only OK can dismiss or act.
        btnCancel.gameObject.SetActive(showCloseButton);

        // A fresh SpriteState has only highlightedSprite set below, so any pressed, selected or
        // disabled sprites set on the button earlier are cleared.
        var spriteState = new SpriteState();

        switch (severity)
        {
            case Assets.scripts.Utility.ErrorSeverity.Warning:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[1];
                txtCaption.color = WarningColor;
                txtMessage.color = WarningColor;

                spriteState = new SpriteState();
                btnOk.GetComponent<Image>().sprite = BtnImages[2];

                spriteState.highlightedSprite = BtnImages[3];

                btnOk.spriteState = spriteState;

                break;
            case Assets.scripts.Utility.ErrorSeverity.Danger:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[2];
                txtCaption.color = DangerColor;
                txtMessage.color = DangerColor;

                btnOk.GetComponent<Image>().sprite = BtnImages[4];

                spriteState.highlightedSprite = BtnImages[5];

                btnOk.spriteState = spriteState;
                break;
            case Assets.scripts.Utility.ErrorSeverity.Success:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[3];
                txtCaption.color = SuccessColor;
                txtMessage.color = SuccessColor;

                btnOk.GetComponent<Image>().sprite = BtnImages[6];

                spriteState.highlightedSprite = BtnImages[7];

                btnOk.spriteState = spriteState;
                break;
            case Assets.scripts.Utility.ErrorSeverity.Info:
                this.DialogPanelRenderer.sprite = this.PanelBGImages[0];
                txtCaption.color = InfoColor;
                txtMessage.color = InfoColor;

                btnOk.GetComponent<Image>().sprite = BtnImages[0];

                spriteState.highlightedSprite = BtnImages[1];

                btnOk.spriteState = spriteState;
                break;
            // An unlisted severity leaves the panel, colours and button sprites as the previous
            // call left them.
            default:
                break;
        }

        switch (SelectedErrorCategory)
        {
            case Assets.scripts.Utility.ErrorCategory.Ethernet:
                this.IconRenderer.sprite = this.IconList[0];
                break;
            case Assets.scripts.Utility.ErrorCategory.Info:
                this.IconRenderer.sprite = this.IconList[1];
                break;
            case Assets.scripts.Utility.ErrorCategory.Server:
                this.IconRenderer.sprite = this.IconList[2];
                break;
            case Assets.scripts.Utility.ErrorCategory.Bug:
                this.IconRenderer.sprite = this.IconList[3];
                break;
            case Assets.scripts.Utility.ErrorCategory.Mail:
                this.IconRenderer.sprite = this.IconList[4];
                break;
            case Assets.scripts.Utility.ErrorCategory.Danger:
                this.IconRenderer.sprite = this.IconList[5];
                break;
            case Assets.scripts.Utility.ErrorCategory.Warning:
                this.IconRenderer.sprite = this.IconList[6];
                break;
            case Assets.scripts.Utility.ErrorCategory.Printer:
                this.IconRenderer.sprite = this.IconList[7];
                break;
            case Assets.scripts.Utility.ErrorCategory.Password:
                this.IconRenderer.sprite = this.IconList[8];
                break;
            case Assets.scripts.Utility.ErrorCategory.Update:
                this.IconRenderer.sprite = this.IconList[9];
                break;
            case Assets.scripts.Utility.ErrorCategory.Gift:
                this.IconRenderer.sprite = this.IconList[10];
                break;
            case Assets.scripts.Utility.ErrorCategory.Settings:
                this.IconRenderer.sprite = this.IconList[11];
                break;
            // An unlisted category keeps the icon from the previous dialog.
            default:
                break;
        }


        txtCaption.text = errorCaption;
        txtMessage.text = errorDetails;
        txtButtonText.text = btnText;
    }

    public void ButtonDialog_Click()
    {
        // Listeners decide what the button does from the category; ResultScene, for example,
        // reloads or changes scene based on it.
        OnButton_Click.Invoke(SelectedErrorCategory);       
    }

    public void ButtonCancel_Click()
    {
        OnButton_CancelClick.Invoke();
    }
}
