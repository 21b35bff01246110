/// <summary>
/// The one instance of a manager, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    static T m_inst;

    public static T Inst
    {
        get
        {
            if (m_inst == null)
                m_inst = new T();
            return m_inst;
        }
    }
}
