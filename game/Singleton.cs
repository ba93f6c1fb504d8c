/// <summary>
/// Creates one shared T on the first read of Instance and returns that same object afterwards.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T s_instance = default(T);

    public static T Instance
    {
        get
        {
            return s_instance == null ? s_instance = new T() : s_instance;
        }
    }
}
