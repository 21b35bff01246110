/************************************************************************/
/*																		 
 * 에러메시지 팝업													    																	 
 *                                                                       
 * 유용한 때 : 인터넷이 잠깐 끊겨서 로드가 실패 했을 경우
 *																		
 /************************************************************************/
using System.IO;
using UnityEngine;

public class ErrorPopup : MonoBehaviour
{
    // 원인
    // 내가 만든 예외처리... 데이타가 null인 경우, 셰이더 못찾는 경우
    // 이런경우는 사실 버그이기 때문에 팝업으로 처리해야한다.
	public static void PopupWWW(string msg, string path)
	{
        // Popups are suppressed entirely while m_isLive is set.
        if (PlayerInfo.Inst.m_isLive)
            return;
        
        // Timeouts are left to the retry coroutines, which restart the download on their own.
        if( msg.ToLower().Contains("timed out") == true)
        {
            // 타임 아웃 에러의 경우는 다른 루틴이 있다.
            return;
        }

        // Messages containing "the assetbundle" are never shown to the user.
        if (msg.ToLower().Contains("the assetbundle") == true)
        {
            return;
        }
        // Prefixes the message with the file name only, not the full path.
        UIManager.Inst.Popup_OK( Path.GetFileName( path ) + msg, 0, 150 );
	}

    public static void Popup(string msg)
    {
        if (PlayerInfo.Inst.m_isLive)
            return;

        if (msg.ToLower().Contains( "timed out" ) == true)
        {
            // 타임 아웃 에러의 경우는 다른 루틴이 있다.
            return;
        }

        if (msg.ToLower().Contains( "the assetbundle" ) == true)
        {
            return;
        }

        UIManager.Inst.Popup_OK(msg, 0, 150);
    }


	public static void PopupPasswordWarning()
	{
        UIManager.Inst.Popup_OK( TextEnum.WaitingRoom_PasswordWarnning, 0, 150 );
	}


    static void GoLogo()
    {
        NetworkManager.Inst.Disconnect();
        CustomFunction.GotoLogo();
    }
}
