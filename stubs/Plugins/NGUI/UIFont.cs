// Stands in for NGUI 2.x (UIFont): a font that labels refer to; there is no glyph data and nothing is drawn here.
using UnityEngine;

[AddComponentMenu("NGUI/UI/Font")]
public class UIFont : MonoBehaviour
{
}
