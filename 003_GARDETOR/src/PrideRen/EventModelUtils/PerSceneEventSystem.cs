namespace PrideRen.EventModelUtils
{
    using System.Collections.Generic;
    using PrideRen.EventModel;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// Holds subscription tokens for the active scene; when another scene becomes active, every
    /// token is disposed, so those subscriptions end with their scene.
    /// </summary>
    public class PerSceneEventSystem
    {
        private readonly List<SubscriptionToken> _tokens = new List<SubscriptionToken>();

        public PerSceneEventSystem()
        {
            SceneManager.activeSceneChanged += OnActiveSceneChanged;
        }

        public void AddToken(SubscriptionToken token)
        {
            lock (_tokens)
            {
                _tokens.Add(token);
            }
        }

        public void RemoveToken(SubscriptionToken token)
        {
            lock (_tokens)
            {
                _tokens.Remove(token);
            }
        }

        private void OnActiveSceneChanged(Scene previous, Scene next)
        {
            SubscriptionToken[] tokens;
            lock (_tokens)
            {
                tokens = _tokens.ToArray();
                _tokens.Clear();
            }
            foreach (SubscriptionToken token in tokens)
            {
                token.Dispose();
            }
        }
    }
}
