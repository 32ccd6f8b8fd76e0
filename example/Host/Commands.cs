// The host's typed commands: screen, set, call, key, wait, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>The active scene's texts, input fields, toggles and popups, one per line with their object path.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.AppendLine($"== scene {SceneManager.GetActiveScene().name} ==");
        foreach (var (path, obj) in Player.ActiveObjects())
        {
            if (obj.GetComponent<popupScript>() != null || obj.GetComponent<ErrorMessageBox>() != null)
                sb.AppendLine($"{path} [popup]");
            var text = obj.GetComponent<Text>();
            if (text != null) sb.AppendLine($"{path}: {OneLine(text.text)}");
            var input = obj.GetComponent<InputField>();
            if (input != null) sb.AppendLine($"{path} [input]: {OneLine(input.text)}");
            var toggle = obj.GetComponent<Toggle>();
            if (toggle != null) sb.AppendLine($"{path} [toggle]: {(toggle.isOn ? "on" : "off")}");
        }
        return sb.ToString();
    }

    private static string OneLine(string s) { return (s ?? "").Replace("\r", "").Replace("\n", " | "); }

    /// <summary>Types into the InputField at the path, firing its events.</summary>
    public static void Set(string path, string text)
    {
        var input = Player.FindPath(path)?.GetComponent<InputField>() ?? throw new ArgumentException($"no input field at {path}");
        input.Type(text);
    }

    /// <summary>Calls a public method of the first component of that type, as a button's inspector listener does.</summary>
    public static object Call(string target, string arg)
    {
        var dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("call COMPONENT.METHOD [ARG]");
        var typeName = target.Substring(0, dot);
        var methodName = target.Substring(dot + 1);
        var component = Player.ActiveObjects().SelectMany(o => o.obj.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName)
            ?? throw new ArgumentException($"no active {typeName}");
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

    public static void Key(string name) { Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
}
