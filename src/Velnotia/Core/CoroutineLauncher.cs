using UltimateSurvival;

namespace Velnotia.Core
{
    /// <summary>
    /// Scene-wide object that only runs coroutines for others, so they go on whatever the state of
    /// the object that started them.
    /// </summary>
    public class CoroutineLauncher : MonoSingleton<CoroutineLauncher>
    {
    }
}
