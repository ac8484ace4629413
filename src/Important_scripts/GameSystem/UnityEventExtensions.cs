using UnityEngine.Events;

/// <summary>
/// SafeInvoke: invokes an event only when it is not null.
/// </summary>
public static class UnityEventExtensions
{
    public static void SafeInvoke(this UnityEvent e)
    {
        if (e != null)
            e.Invoke();
    }

    public static void SafeInvoke<T>(this UnityEvent<T> e, T arg)
    {
        if (e != null)
            e.Invoke(arg);
    }
}
