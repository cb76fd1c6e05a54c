// Stands in for NGUI 2.x (UISlider): keeps its value (0..1), scales its foreground along its direction to it (hiding
// the foreground's widget at 0) and, when it changes (and once at Start), sends functionName to eventReceiver with
// the value and calls onValueChange.
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Slider")]
public class UISlider : MonoBehaviour
{
    public enum Direction { Horizontal, Vertical }
    public delegate void OnValueChange(float val);

    public Transform foreground;
    public Direction direction = Direction.Horizontal;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;
    [HideInInspector] [SerializeField] float rawValue = 1f;

    bool mInitDone = false;
    Vector3 mSize = Vector3.zero;

    public float sliderValue
    {
        get { return rawValue; }
        set { Set(value, false); }
    }

    void Init()
    {
        mInitDone = true;
        if (foreground != null && mSize == Vector3.zero) mSize = foreground.localScale;
    }

    void Start()
    {
        Init();
        Set(rawValue, true);
    }

    void Set(float input, bool force)
    {
        if (!mInitDone) Init();
        float val = Mathf.Clamp01(input);
        if (val < 0.001f) val = 0f;
        float before = rawValue;
        rawValue = val;
        if (!force && before == val) return;

        if (foreground != null)
        {
            Vector3 scale = mSize;
            if (direction == Direction.Horizontal) scale.x *= val;
            else scale.y *= val;
            foreground.localScale = scale;
            UIWidget fg = foreground.GetComponent<UIWidget>();
            if (fg != null) fg.enabled = val > 0.001f;
        }
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
        if (onValueChange != null) onValueChange(val);
    }
}
