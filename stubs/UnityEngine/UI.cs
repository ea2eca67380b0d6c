// Part of the plain engine stand-in: the UI components src/ uses.
namespace UnityEngine.UI;

public class Slider : Component
{
    public float value;
}

public class Image : Component
{
    public Sprite sprite;
}
