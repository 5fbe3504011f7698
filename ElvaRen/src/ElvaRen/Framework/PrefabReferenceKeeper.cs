using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// This class exists to stop unity's garbage collection from destroying still referenced
    /// resources. It keeps references to transforms that are has referenced prefabs. This stops
    /// those prefabs' own referenced resources from being destroyed.
    /// </summary>
    public class PrefabReferenceKeeper : MonoSingleton<PrefabReferenceKeeper>
    {
        /// <summary>
        /// Keeps references to all objects (behavior's) that are referenced by the parent transform.
        /// </summary>
        private class TransformReferences
        {
            /// <summary>
            /// Holding this array keeps every component of the prefab referenced for as long as the
            /// keeper lives.
            /// </summary>
            private Component[] behaviors;

            public TransformReferences(Transform parentTransform)
            {
                // Passing true includes inactive children, so disabled parts of the prefab are
                // kept as well.
                this.behaviors = parentTransform.GetComponentsInChildren<Component>(true);
            }
        }
        
        /// <summary>
        /// The list of references that the keeper keeps.
        /// </summary>
        private readonly Dictionary<int, TransformReferences> referenceses = 
            new Dictionary<int, TransformReferences>();

        /// <summary>
        /// Setups the singelton object and keeps it hidden in the editor.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
        }

        /// <summary>
        /// Keeps referenced to all objects in the target transform hierachy.
        /// </summary>
        /// <param name="prefab">Prefab.</param>
        public void KeepReferences(Transform prefab)
        {
            // Entries are keyed by instance id, so repeat calls for the same prefab do nothing.
            // Entries are never removed.
            if (!referenceses.ContainsKey(prefab.GetInstanceID()))
                referenceses.Add(prefab.GetInstanceID(), new TransformReferences(prefab));
        }
    }
}
