/*
 * Shows a guest screen for a room event: on start it asks the server about the room, then fills in
 * the item name, price, icon, owner nickname and challenge cost. The player sets four digit wheels
 * and submits them as a password guess. Every reply arrives through ReceiveResultPacket, which is
 * registered on the room-punching result callback in Start and removed in OnDestroy. Each request
 * also starts Co_WaitForAnswer, which holds the network loading overlay until the reply completes.
 * An accepted guess enters the room and closes the screen; a RIGHT_ALL reply adds a hint line and
 * hands control to the cooldown logic.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Language;

public class RoomPunchingGuest : MonoBehaviour
{
    public MoveLabel ItemNameLabel = null;                          // 아이템 이름
    public UILabel ItemPriceLabel = null;                           // 아이템 가격
    public UISprite ItemSlotSprite = null;                          // 아이템 슬롯 이미지
    public UISprite ItemPriceTypeSprite = null;                     // 아이템 가격 종류 이미지
    public UITexture ItemIconTexture = null;                        // 아이템 이미지
    /// <summary>
    /// Thousand through Unit are the four digit wheels, and the name of each wheel's centered child
    /// becomes one character of the guess. Their children's names must therefore be the digit text.
    /// </summary>
    public UICenterOnChild Thousand = null;                         // 천 숫자
    public UICenterOnChild Hundred = null;                          // 백 숫자
    public UICenterOnChild Ten = null;                              // 십 숫자
    public UICenterOnChild Unit = null;                             // 일 숫자

    public UILabel TitleLabel = null;                               // 방 주인 닉네임
    public UILabel HintLabel = null;                                // 힌트 레이블
    public UITextList HintLog = null;                               // 힌트 로그

    public GameObject ChallengeButton = null;                       // 도전 버튼
    public GameObject CooltimeButton = null;                        // 대기 버튼
    public UILabel ChallengeCostLabel = null;                       // 도전 비용
    public UILabel CooltimeCountLabel = null;                       // 대기 시간

    /// <summary>
    /// Set only while Co_WaitForAnswer holds the overlay, so OnDestroy can take the overlay down if
    /// the screen closes mid-request.
    /// </summary>
    bool m_nowLoading = false;                                      // 받아오고 있음
    /// <summary>
    /// Read once in Start. It is the key for every request, the attempt count and the cooldown
    /// lookup for this screen.
    /// </summary>
    int m_roomNumber = 0;                                           // 방 번호

    /// <summary>
    /// Holds the last guess sent, so the hint text and the room entry reuse exactly the characters
    /// that were submitted.
    /// </summary>
    string m_password = string.Empty;                               // 비밀번호

    ItemInfo m_info = null;                                         // 아이템 정보
    /// <summary>
    /// Kept from the successful info reply so OnDestroy can unload the icon asset.
    /// </summary>
    ABInfo m_iconABInfo = null;                                     // 아이콘 AB 정보

    /// <summary>
    /// Accumulates every hint with the newest first, and the whole text is re-added to HintLog
    /// after each new hint.
    /// </summary>
    StringBuilder m_builder = new StringBuilder();                  // 스트링 빌더
    /// <summary>
    /// -1 means no icon load was started; otherwise it holds the loader ID used for LoadTexture and
    /// SetUnload.
    /// </summary>
    int m_loadingIconID = -1;                                       // 아이콘 이미지 로딩 ID
    /// <summary>
    /// Large downward drag passed to HintLog.OnDrag after each refresh, to push the log's scroll to
    /// one end.
    /// </summary>
    Vector2 m_dragDown = new Vector2(0.0f, -1000.0f);               // 드래그 벡터

    /// <summary>
    /// Keyed by the wheel's parent name. The first centering only records the digit, and later
    /// changes of that digit play a sound.
    /// </summary>
    Dictionary<string, string> m_preCenterObjectName = new Dictionary<string, string>();    // 이전 센터 오브젝트 이름들. 키: 테이블 이름, 값: 텍스트

    //------------------------------------------------------------------------------------------
    // 도전
    //------------------------------------------------------------------------------------------
    public void ChallengeEvent()
    {
        // For example, wheels centered on children named "1", "0", "2" and "7" give the password
        // "1027".
        m_password = string.Format("{0}{1}{2}{3}", Thousand.centeredObject.name, Hundred.centeredObject.name,
                                                   Ten.centeredObject.name, Unit.centeredObject.name);
        PlayerInfo.Inst.m_RoomPunching.RequestEventChallenge((uint)m_roomNumber, m_password);
        // The server's answer is handled in ReceiveResultPacket, so this coroutine only manages
        // the loading overlay.
        StartCoroutine(Co_WaitForAnswer());
    }
    //------------------------------------------------------------------------------------------
    // 버튼
    //------------------------------------------------------------------------------------------
    // 뒤로가기
    //------------------------------------------------------------------------------------------
    public void Close()
    {
        SceneManager.Inst.RemoveUI_AddScene(UITYPE.ROOM_PUNCHING_GUEST);
    }
    //------------------------------------------------------------------------------------------
    // 시작
    //------------------------------------------------------------------------------------------
    void Start()
    {
        // 스크롤뷰의 움직임을 제한합니다.
        UIScrollView[] s = GetComponentsInChildren<UIScrollView>();
        // Applies to every UIScrollView below this object, not only one list.
        for(int i = 0; i < s.Length; ++i)
        {
            s[i].SetDragPower(1);
            s[i].momentumAmount = 1.0f;
        }
        HintLog.ClearHistory();

        // All four wheels share one handler, which tells them apart by the centered object's
        // parent name.
        Thousand.onCenter = OnCenterSoundEffect;
        Hundred.onCenter = OnCenterSoundEffect;
        Ten.onCenter = OnCenterSoundEffect;
        Unit.onCenter = OnCenterSoundEffect;

        // 결과 패킷을 받을 함수
        PlayerInfo.Inst.m_RoomPunching.ResultCallback += ReceiveResultPacket;

        // 방 정보 요청
        m_roomNumber = PlayerPrefsManager.GetRoomNumber();
        // The room number is sent as uint. The reply handled in ReceiveResultPacket fills the item
        // panel.
        PlayerInfo.Inst.m_RoomPunching.RequestEventInformation((uint)m_roomNumber);
        StartCoroutine(Co_WaitForAnswer());
    }
    //------------------------------------------------------------------------------------------
    // 종료
    //------------------------------------------------------------------------------------------
    void OnDestroy()
    {
        // 결과 패킷을 받을 함수
        PlayerInfo.Inst.m_RoomPunching.ResultCallback -= ReceiveResultPacket;

        // 로딩창을 없앱니다.
        if (m_nowLoading)
            NetLoading.Inst.EndLoadingImmediately();

        // 아이콘 텍스처를 언로드합니다.
        if (m_loadingIconID != -1)
            AssetBundleLoader.Inst.SetUnload(m_loadingIconID);

        if (m_iconABInfo != null)
            AssetBundleLoader.Inst.UnloadAsset(m_iconABInfo);
    }
    //------------------------------------------------------------------------------------------
    // 결과 패킷을 받음
    //------------------------------------------------------------------------------------------
    void ReceiveResultPacket(byte type, Packet packet)
    {
        // Only the two reply types below are handled, and any other type is ignored.
        switch(type)
        {
            case PROTOCOL.EVENT_CHANGEDAY_RP:
                {
                    byte state = packet.ReadAsUInt08();
                    switch(state)
                    {
                        case STATE_CHANGEDAY.SUCCESS:
                            {
                                // Each Read advances the packet. These reads must keep this order
                                // and count so that the later fields line up.
                                uint seq_num = packet.ReadAsUInt32();
                                string nickname = packet.ReadAsString(60);
                                byte itemType = packet.ReadAsUInt08();
                                uint itemIdx = packet.ReadAsUInt32();
                                byte itemDay = packet.ReadAsUInt08();
                                uint cost = packet.ReadAsUInt32();
                                // 아이템 정보를 가져옴
                                m_info = ItemManager.Item.GetItemInfo((TABLE_TYPE)itemType, (int)itemIdx);

                                // 아이템 이름
                                ItemNameLabel.SetText(m_info.ItemName);
                                // 아이템 가격
                                ItemPriceLabel.text = Helper.GetRealPrice(m_info, (DAY)itemDay).ToString();
                                // 도전 비용
                                ChallengeCostLabel.text = cost.ToString();
                                // 아이템 가격 타입
                                ItemPriceTypeSprite.spriteName = CustomFunction.GetItemPriceSpriteName(m_info.PriceType);

                                // 방 주인 닉네임
                                TitleLabel.text = string.Format(TextManager.Inst.GetText(TextEnum.RoomPunching_Title), nickname);

                                // 아이템 아이콘 로딩 시작
                                m_loadingIconID = AssetBundleLoader.Inst.ID;
                                // The ID is taken before LoadTexture, so the load and OnDestroy's
                                // SetUnload refer to the same request.
                                m_iconABInfo = m_info.IconABInfo;
                                AssetBundleLoader.Inst.LoadTexture(m_iconABInfo, m_iconABInfo.Path, m_loadingIconID, LoadedItemIcon);

                                // 쿨타임 체크
                                CheckCooltime();
                            }
                            break;
                        // Any state other than success shows the event-end message with the state
                        // code and closes the screen.
                        default:
                            UIManager.Inst.Popup_Message(TextEnum.End_Event, state);
                            Close();
                            break;
                    }
                }
                break;
            case PROTOCOL.EVENT_USEPOINT_RP:
                {
                    byte state = packet.ReadAsUInt08();
                    switch(state)
                    {
                        case STATE_USEPOINT.SUCCESS:
                            {
                                // 캐시 갱신
                                ItemManager.UpdateUserInfo(USERINFO_TYPE.CASH_INFO, true);

                                // 아이템 거래화면으로 이동 (메일 말고 바로 수령)
                                GameObject g = new GameObject("Enter Room");
                                SceneManager.Inst.GameObject_AddScene(g);
                                NetScenario_EnterRoom q = g.AddComponent<NetScenario_EnterRoom>();
                                // Enters the room with the password the server just accepted.
                                q.SetRoom(m_roomNumber, m_password, ENTER_TYPE.PLAYER, true, true, GAMEMODE.NONE);

                                // 캐시 갱신
                                ItemManager.UpdateUserInfo(USERINFO_TYPE.CASH_INFO, true);

                                // 방 번호 초기화
                                PlayerInfo.Inst.InitRoomPunchingCount(m_roomNumber);

                                Close();
                            }
                            break;
                        case STATE_USEPOINT.RIGHT_ALL:
                            {
                                // Two counts out of four digits become percentages. For example,
                                // right = 3 gives (3 / 4) * 100 = 75, and allDegit = 1 gives 25.
                                byte right = packet.ReadAsUInt08();
                                byte allDegit = packet.ReadAsUInt08();

                                float rd = (right / 4.0f) * 100.0f;
                                string r = rd.ToString();
                                string a = ((allDegit / 4.0f) * 100.0f).ToString();
                                string hint = TextManager.Inst.GetText(TextEnum.RoomPunching_Hint, m_password, r, a);
                                // Inserting at 0 keeps the newest hint at the top of the built
                                // text.
                                m_builder.Insert(0, hint + "\n");
                                HintLabel.pivot = UIWidget.Pivot.Top;
                                // The log is cleared and refilled with the full builder text
                                // rather than appended to.
                                HintLog.Clear();
                                HintLog.Add(m_builder.ToString());
                                HintLog.OnDrag(m_dragDown);

                                // 캐시 갱신
                                ItemManager.UpdateUserInfo(USERINFO_TYPE.CASH_INFO, true);

                                // 도전 소리
                                SoundManager.Inst.PlaySE(eSoundEffect.SE_ItemBuy_02);

                                // 도전 횟수 증가
                                PlayerInfo.Inst.SetRoomPunchingDelay(m_roomNumber, PlayerInfo.Inst.GetRoomPunchingCount(m_roomNumber) + 1);

                                // 쿨타임 체크
                                CheckCooltime();
                            }
                            break;
                        // Shows a not-enough message and closes the screen.
                        case STATE_USEPOINT.NOT_ENOUGH_BEAT:
                            UIManager.Inst.Popup_Message(TextEnum.Trade_Error_NotEnoughBeat);
                            Close();
                            break;
                        case STATE_USEPOINT.END_EVENT:
                            // Shows the event-end message, clears this room's attempt data, then
                            // closes.
                            UIManager.Inst.Popup_Message(TextEnum.End_Event);

                            // 도전 횟수 초기화
                            PlayerInfo.Inst.InitRoomPunchingCount(m_roomNumber);

                            Close();
                            break;
                        default:
                            UIManager.Inst.Popup_Message(TextEnum.End_Event, state);
                            Close();
                            break;
                    }
                }
                break;
        }
    }
    //------------------------------------------------------------------------------------------
    // 로딩이 완료되면 실행할 함수
    //------------------------------------------------------------------------------------------
    void LoadedItemIcon(Texture tex, string name)
    {
        // Runs as the LoadTexture callback. It uses m_info, which was set by the info reply before
        // the load started.
        ItemIconTexture.mainTexture = tex;
        ItemSlotSprite.spriteName = CustomFunction.GetItemSlotSpriteName(m_info);
        m_loadingIconID = 0;          // 로딩 종료
    }
    //------------------------------------------------------------------------------------------
    // 대기시간 확인 후 버튼 교체
    //------------------------------------------------------------------------------------------
    void CheckCooltime()
    {
        // With a positive delay it starts the countdown coroutine; with zero or less it shows the
        // challenge button and cost at once.
        float d = PlayerInfo.Inst.GetRoomPunchingDelay(m_roomNumber);
        if(d > 0.0f)
        {
            StartCoroutine(Co_WaitForCooltime());
        }
        else
        {
            CooltimeButton.SetActive(false);
            CooltimeCountLabel.gameObject.SetActive(false);

            ChallengeButton.SetActive(true);
            ChallengeCostLabel.gameObject.SetActive(true);
        }
    }
    //------------------------------------------------------------------------------------------
    // 센터 됐을때 소리
    //------------------------------------------------------------------------------------------
    void OnCenterSoundEffect(GameObject obj)
    {
        // The parent's name identifies the wheel, and the child's name is the digit now in the
        // center.
        string name = obj.transform.parent.name;
        string text = obj.name;

        // 해당 테이블에 있는가?
        if(m_preCenterObjectName.ContainsKey(name))
        {
            // 기존 텍스트와 다르면
            if(m_preCenterObjectName[name] != text)
            {
                // 갱신 및 사운드 플레이
                m_preCenterObjectName[name] = text;
                // Plays only when a wheel lands on a digit different from the one it last
                // recorded.
                SoundManager.Inst.PlaySE(eSoundEffect.Roll_Lock);
            }
        }
        else
        {
            // 기존에 없으면 추가
            m_preCenterObjectName.Add(name, text);
        }
    }
    //------------------------------------------------------------------------------------------
    // 응답 코루틴
    //------------------------------------------------------------------------------------------
    System.Collections.IEnumerator Co_WaitForAnswer()
    {
        // 로딩 시작 후
        m_nowLoading = true;
        // The overlay stays up until WaitComplete finishes.
        NetLoading.Inst.StartLoading();

        // 응답이 끝날때 까지 대기
        yield return PlayerInfo.Inst.m_RoomPunching.WaitComplete();

        // 로딩창 제거
        NetLoading.Inst.EndLoadingImmediately();
        m_nowLoading = false;
    }
    //------------------------------------------------------------------------------------------
    // 쿨타임 코루틴
    //------------------------------------------------------------------------------------------
    System.Collections.IEnumerator Co_WaitForCooltime()
    {
        // Hides the challenge controls and shows the countdown controls for the whole wait.
        ChallengeButton.SetActive(false);
        ChallengeCostLabel.gameObject.SetActive(false);
        CooltimeButton.SetActive(true);
        CooltimeCountLabel.gameObject.SetActive(true);

        // 쿨타임이 끝날때까지 대기
        do
        {
            float delay = PlayerInfo.Inst.GetRoomPunchingDelay(m_roomNumber);
            // The delay is shown rounded up, so 2.3 seconds displays as "3". It is re-read every
            // frame.
            CooltimeCountLabel.text = Mathf.Ceil(delay).ToString();
            yield return Yielders.EndOfFrame;
        } while(PlayerInfo.Inst.GetRoomPunchingDelay(m_roomNumber) > 0.0f);

        // Restores the challenge button and cost once the cooldown is over.
        CooltimeButton.SetActive(false);
        CooltimeCountLabel.gameObject.SetActive(false);
        ChallengeButton.SetActive(true);
        ChallengeCostLabel.gameObject.SetActive(true);
    }
}
