/*
 * Plays the chosen sound effect on click, skipping it when no SoundManager instance exists.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
    public eSoundEffect SoundEffect = eSoundEffect.SE_ButtonType1;

    private void OnClick()
    {
        if (SoundManager.Inst != null)
        {
            SoundManager.Inst.PlaySE(this.SoundEffect);
        }
    }
}
