using System.Collections.Generic;

namespace SelbeRix.Backdoor
{
    /// <summary>A debug command as typed in the cheat dialog: its name and its value, if any.</summary>
    public class BackdoorCommand
    {
        public string Command;
        public string InputValue;
    }

    public interface IBackdoorListener
    {
        void Call(BackdoorCommand callCommand);
    }

    /// <summary>
    /// Hands each debug command to every registered listener, in the order they registered.
    /// </summary>
    public static class BackdoorService
    {
        private static readonly List<IBackdoorListener> s_listeners = new List<IBackdoorListener>();

        public static void AddCommandListener(IBackdoorListener listener)
        {
            s_listeners.Add(listener);
        }

        public static void RemoveCommandListener(IBackdoorListener listener)
        {
            s_listeners.Remove(listener);
        }

        public static void LoadKey()
        {
        }

        public static void AddCommand(string command)
        {
        }

        /// <summary>
        /// Listeners may register, unregister or call again while this runs.
        /// </summary>
        public static void Call(BackdoorCommand callCommand)
        {
            foreach (IBackdoorListener listener in s_listeners.ToArray())
            {
                listener.Call(callCommand);
            }
        }
    }
}
