/*
 * Keeps this object's UISprite in step with the player's ranking mode, applying it on Awake and
 * again on each hub mode-change event until destroyed.
 */
using UnityEngine;


public class MeetingRoomModeSprite : MonoBehaviour
{
	UISprite sprite;

	void Awake()
	{
		sprite = GetComponent<UISprite>();

		SetMeetingModeSprite(PlayerInfo.Inst.RankingMode);

		EventHub.Inst.OnChangeRankingMatchModeType += SetMeetingModeSprite;
	}

	void OnDestroy()
	{
		EventHub.Inst.OnChangeRankingMatchModeType -= SetMeetingModeSprite;
	}

	void SetMeetingModeSprite(GAMEMODE mode)
	{
		// Other modes leave the current sprite name as it is.
		switch (mode)
		{
			case GAMEMODE.RANK_BUBBLE:
				{
					sprite.spriteName = "lobby_slot_meeting_base";
					break;
				}
			case GAMEMODE.RANK_CLASSIC:
				{
					sprite.spriteName = "lobby_slot_meeting_base";
					break;
				}
		}
	}
}
