/************************************************************************/
/* 
   LanguageInput
   다국어 입력을 처리하는 클래스
   
   USE :
   - 아이폰 기본 IME가 다국어 입력 관리
   - 사파리나 UIInput 한테 다국어 입력을 맏기면 키보드에서 타이핑 된 아스키 문자가
     UIInput에 입력되어버림.
   
*/
/************************************************************************/

public class LanguageInput : Singleton<LanguageInput>
{
    /// <summary>
    /// Nothing here reads or sets this flag, and CharFiter returns its text unchanged.
    /// </summary>
    public bool isOK = false;

    private void LoadCharInput()
    {
    }

    public string CharFiter( string text )
    {
        return text;
    }

}
