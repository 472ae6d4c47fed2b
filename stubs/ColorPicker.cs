// Stand-in for the colour-picker asset: holds the current colour and tells its listeners when it
// changes.
using UnityEngine;
using UnityEngine.Events;

public class ColorPicker : MonoBehaviour
{
    public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();
    Color current;

    public Color CurrentColor
    {
        get => current;
        set
        {
            if (current.Equals(value)) return;
            current = value;
            onValueChanged.Invoke(value);
        }
    }
}
