// Replaces the MyToolkit member that this program calls: the registry of message handlers.
namespace MyToolkit.Messages
{
    using System;
    using System.Collections.Generic;

    public static class Messenger
    {
        private static readonly List<Delegate> actions = new List<Delegate>();

        public static void Register<T>(Action<T> action)
        {
            actions.Add(action);
        }
    }
}
