// Stand-in for the engine's UI, not the engine.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
    public Color color = Color.black;
}

public class Image : Component
{
    public Sprite sprite;
}

public class Button : Component
{
    public Image image => GetComponent<Image>();
}
