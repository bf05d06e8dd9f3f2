// A plain stand-in for Unity's UI: only what the scripts and the host call.
namespace UnityEngine.UI;

public class Image : Behaviour { }

public class Text : Behaviour
{
    public string text;
}
