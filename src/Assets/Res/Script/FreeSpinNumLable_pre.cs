/*
 * Plays or reverses the move and scale tweens together and toggles the effect object to match.
 */
using UnityEngine;

public class FreeSpinNumLable_pre : MonoBehaviour
{
    public TweenPosition TPMove;
    public TweenScale TPScale;
    public GameObject Eff;

    public void SetFreeSpinNumLableEff(bool PlayEff)
    {
        TPMove.Play(PlayEff);
        TPScale.Play(PlayEff);
        Eff.SetActive(PlayEff);
    }

}
