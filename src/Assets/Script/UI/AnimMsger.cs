/*
 * Forwards an AnimEnd call to method FunName on Obj through SendMessage.
 */
using UnityEngine;

public class AnimMsger : MonoBehaviour {
    public GameObject Obj;
    public string FunName;

    private void AnimEnd()
    {
        if (Obj != null)
        {
            Obj.SendMessage(FunName);
        }
    }
}
