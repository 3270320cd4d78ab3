using System;

namespace Velnotia.Core
{
    public static class ActionExtensions
    {
        /// <summary>
        /// Calls the action when there is one.
        /// </summary>
        public static void TryInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
