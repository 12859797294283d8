// Stand-in for UnityEngine.Behaviour (Unity engine): enabling a live behaviour on an active object
// calls OnEnable, and Start before its first Update.

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EngineHost.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => isEnabled && owner.activeInHierarchy;
    }
}
