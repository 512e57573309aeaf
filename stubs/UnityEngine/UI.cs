// Stand-in for the game engine's UI base classes (EventSystems.UIBehaviour, UI.Graphic, UI.Image) and Events.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Its listeners would be set in a scene's inspector; scenes are not written, so it has none to call.
    public class UnityEvent
    {
        public void Invoke() { }
    }
}
