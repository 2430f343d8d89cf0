/*
 * Plays a UI click sound chosen by ButtonType whenever the inherited uiItem is clicked, and stays
 * subscribed only while the component is enabled.
 */
using UnityEngine;

public class ButtonSoundController : tk2dUIBaseItemControl
{
    public enum BUTTON_TYPE
    {
        STANDARD_BUTTON,
        BACK_BUTTON,
        NONE,
    }

    public BUTTON_TYPE ButtonType;

    /// <summary>
    /// Pairing this subscription with OnDisable keeps a single handler attached per enable cycle.
    /// NONE and a missing uiItem skip it.
    /// </summary>
    void OnEnable()
    {
        if (uiItem && ButtonType != BUTTON_TYPE.NONE)
        {
            uiItem.OnClick += PlayClickSound;
        }
    }

    void OnDisable()
    {
        if (uiItem && ButtonType != BUTTON_TYPE.NONE)
        {
            uiItem.OnClick -= PlayClickSound;
        }
    }

    void PlayClickSound()
    {
        switch (ButtonType)
        {
            case BUTTON_TYPE.STANDARD_BUTTON:
                GameAudioController.PlayStandardUIClick();
                break;

            case BUTTON_TYPE.BACK_BUTTON:
                GameAudioController.PlayBackUIClick();
                break;
        }
    }
}
