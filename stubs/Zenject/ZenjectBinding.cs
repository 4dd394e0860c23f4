// Stand-in for Zenject's ZenjectBinding component: binds the listed components of a scene object, by their own type
// and, when Identifier is set, under that Id. SceneContext.Run binds every one found in the scene (inactive ones too).
using UnityEngine;

namespace Zenject
{
    public class ZenjectBinding : MonoBehaviour
    {
        public Component[] Components = new Component[0];
        public string Identifier = "";

        internal void Bind(DiContainer container)
        {
            foreach (var component in Components)
            {
                var binder = container.Bind(component.GetType()).FromInstance(component);
                if (!string.IsNullOrEmpty(Identifier)) binder.WithId(Identifier);
            }
        }
    }
}
