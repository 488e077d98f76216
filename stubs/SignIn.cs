// Stand-in for the Unity engine's Game Center sign-in: there is no Game Center here, so every
// sign-in is answered no.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(false);
    }
}
