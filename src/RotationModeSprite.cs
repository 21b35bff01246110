/*
 * Sets a lobby button's normal and pressed sprite names to match a rotation game mode.
 */
using UnityEngine;

public class RotationModeSprite : MonoBehaviour
{
    UIButton m_button = null;

    void Awake()
    {
        // The UIButton must be on the same object. It is fetched in Awake, so SetMode works only
        // after Awake has run.
        m_button = this.GetComponent<UIButton>();
    }

    public void SetMode(RotationGameMode mode)
    {
        // Each listed mode sets a matching pair in which the pressed sprite adds "_click". A mode
        // not listed leaves the current sprites unchanged.
        switch(mode)
        {
            case RotationGameMode.NORMAL:
                {
                    m_button.normalSprite = "lobby_slot_week_classic";
                    m_button.pressedSprite = "lobby_slot_week_classic_click";
                }
                break;
            case RotationGameMode.TEAM:
                {
                    m_button.normalSprite = "lobby_slot_week_survival";
                    m_button.pressedSprite = "lobby_slot_week_survival_click";
                }
                break;
            case RotationGameMode.SMTB:
                {
                    m_button.normalSprite = "lobby_slot_week_smtb";
                    m_button.pressedSprite = "lobby_slot_week_smtb_click";
                }
                break;
            case RotationGameMode.BOMB:
                {
                    m_button.normalSprite = "lobby_slot_week_bomb";
                    m_button.pressedSprite = "lobby_slot_week_bomb_click";
                }
                break;
            case RotationGameMode.ZOMBIE:
                {
                    m_button.normalSprite = "lobby_slot_week_zombie";
                    m_button.pressedSprite = "lobby_slot_week_zombie_click";
                }
                break;
        }
    }
}
