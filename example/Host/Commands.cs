// The host's typed commands: screen, set, call, key, wait, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>The active scene's texts, input fields, toggles, switches, dropdowns and popups, one per line with their object path.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.AppendLine($"== scene {SceneManager.GetActiveScene().name} ==");
        foreach (var (path, obj) in Player.ActiveObjects())
        {
            if (obj.GetComponent<popupScript>() != null || obj.GetComponent<ErrorMessageBox>() != null)
                sb.AppendLine($"{path} [popup]");
            var text = obj.GetComponent<Text>();
            bool hint = obj.name == "Placeholder" && obj.transform.parent != null && obj.transform.parent.GetComponent<InputField>() != null;
            if (text != null && !string.IsNullOrEmpty(text.text) && !hint) sb.AppendLine($"{path}: {OneLine(text.text)}");
            var input = obj.GetComponent<InputField>();
            if (input != null) sb.AppendLine($"{path} [input]: {OneLine(input.text)}");
            var toggle = obj.GetComponent<Toggle>();
            if (toggle != null) sb.AppendLine($"{path} [toggle]: {(toggle.isOn ? "on" : "off")}");
            var switchButton = obj.GetComponent<ToggleButton>();
            if (switchButton != null) sb.AppendLine($"{path} [switch]: {(switchButton.IsOn ? "on" : "off")}");
            var tmpInput = obj.GetComponent<TMPro.TMP_InputField>();
            if (tmpInput != null) sb.AppendLine($"{path} [input]: {OneLine(tmpInput.text)}");
            var tmpDropdown = obj.GetComponent<TMPro.TMP_Dropdown>();
            if (tmpDropdown != null)
                sb.AppendLine($"{path} [dropdown]: {(tmpDropdown.options.Count > 0 ? tmpDropdown.options[tmpDropdown.value].text : "")} ({tmpDropdown.options.Count} options)");
            var dropdown = obj.GetComponent<Dropdown>();
            if (dropdown != null)
                sb.AppendLine($"{path} [dropdown]: {(dropdown.options.Count > 0 ? dropdown.options[dropdown.value].text : "")} ({dropdown.options.Count} options)");
        }
        return sb.ToString();
    }

    private static string OneLine(string s) { return (s ?? "").Replace("\r", "").Replace("\n", " | "); }

    /// <summary>Types into the input field (InputField or TMP_InputField) at the path, firing its events.</summary>
    public static void Set(string path, string text)
    {
        var obj = Player.FindPath(path);
        var tmpInput = obj?.GetComponent<TMPro.TMP_InputField>();
        if (tmpInput != null) { tmpInput.Select(); tmpInput.text = text; return; }
        var input = obj?.GetComponent<InputField>() ?? throw new ArgumentException($"no input field at {path}");
        input.Type(text);
    }

    /// <summary>Calls a public method of the first component of that type, as a button's inspector
    /// listener does: an active one, else one the scene holds inactive.</summary>
    public static object Call(string target, string arg)
    {
        var dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("call COMPONENT.METHOD [ARG]");
        var typeName = target.Substring(0, dot);
        var methodName = target.Substring(dot + 1);
        var component = Player.ActiveObjects().SelectMany(o => o.obj.GetComponents<Component>()).Concat(UnityEngine.Object.FindObjectsOfType<Component>(true))
            .FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName)
            ?? throw new ArgumentException($"no {typeName} in the scene");
        int argCount = arg == null ? 0 : 1;
        var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= argCount && m.GetParameters().Length >= argCount)
            ?? throw new ArgumentException($"{typeName} has no method {methodName} taking {argCount} argument(s)");
        var parameters = method.GetParameters();
        var values = parameters.Select((p, i) => i < argCount ? Convert(arg, p.ParameterType) : p.DefaultValue).ToArray();
        return method.Invoke(component, values);
    }

    private static object Convert(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value, true);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>A pointer click on the object at the path: left (default), right, or long (held
    /// for longer than a long press takes).</summary>
    public static void Click(string path, string kind)
    {
        var obj = Player.FindPath(path) ?? throw new ArgumentException($"no object at {path}");
        var e = new PointerEventData(EventSystem.current)
        {
            button = kind == "right" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left,
            pointerPress = obj
        };
        foreach (var h in obj.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
        if (kind == "long") Player.RunUntil(() => false, 0.05f, 14);
        foreach (var h in obj.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
        foreach (var h in obj.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
        if (obj.GetComponent<Collider2D>() != null)
        {
            // A click on a collider: the mouse button is down for the frame that sends OnMouseDown.
            Input.Mouse(Input.mousePosition, e.button == PointerEventData.InputButton.Right ? 1 : 0, true);
            obj.SendMessage("OnMouseDown");
        }
    }

    /// <summary>Opens a game type's scene as a game lobby would: the selected game and the shared
    /// request's game type follow it. Like the game's own navigation, it waits while input is locked.</summary>
    public static void Game(string name)
    {
        var type = (Static.GameType)Enum.Parse(typeof(Static.GameType), name, true);
        if (Static.Static_RuntimeVariable.LockUserInput)
        {
            Console.WriteLine($"game {name}: input is locked until the draw's result has shown; try again after it");
            return;
        }
        Static.Static_RuntimeVariable.SelectedGameType = type;
        Static.Static_RuntimeVariable.Common_Request.GameTypeID = (int)type;
        SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)type));
    }

    public static void Key(string name) { Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
}
