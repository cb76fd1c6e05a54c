// Stands in for the Facebook SDK for Unity (FBResult): what a Facebook call answers: the response text (JSON), the
// error (null when the call succeeded) and, for a picture query, the picture.
using UnityEngine;

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
    public Texture2D Texture { get; internal set; }
}
