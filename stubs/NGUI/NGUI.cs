// Stand-in for NGUI, the UI library: its widgets hold the state the game sets (texts, sprites,
// sizes, colours, toggles) and EventDelegate runs the methods a button names.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount { get; set; } = 1f;
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D { get; set; }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UIButtonColor : MonoBehaviour
{
    public Color defaultColor { get; set; } = Color.white;
    public Color hover { get; set; } = Color.white;
    public Color pressed { get; set; } = Color.white;
    public Color disabledColor { get; set; } = Color.white;
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIToggle : MonoBehaviour
{
    public bool value { get; set; }
}

// A method of a script that a widget calls (serialized with the widget, as a scene holds it).
[System.Serializable]
public class EventDelegate
{
    internal readonly MonoBehaviour m_Target;
    internal readonly string m_MethodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_Target = target;
        m_MethodName = methodName;
    }

    public void Execute()
    {
        if (m_Target == null) return;
        var m = m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        m.Invoke(m_Target, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.Execute();
    }
}
