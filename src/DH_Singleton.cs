/// <summary>
/// Plain lazy singleton: X.Instance and DH_Singleton&lt;X&gt;.Instance are the same object.
/// </summary>
public class DH_Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}
