/*
 * Keeps one static list of behaviours per updater type, which the updater's single singleton walks
 * every frame so that many objects share one update call. Register creates that singleton on first
 * use, then appends. UnRegister removes an entry and corrects the shared loop index i and count so
 * that a walk in progress neither skips nor overruns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.Framework
{
    public abstract class BatchUpdater<U, B> : MonoSingleton<U> 
        where U : BatchUpdater<U, B>
        where B : BatchedBehavior<U, B>
    {
        protected static int count;
        protected static int i;

        protected static readonly List<B> batched = new List<B>(100);

        public BatchUpdater() { }

        protected internal BatchUpdater(System.UIntPtr dummy) : base(dummy) { }

        public static void Register(B batchedBehavior)
        {
            if (MonoSingleton<U>.IsLoaded == false) { // This should be created earlier, but just in case.
                MonoSingleton<U>.Create();
                OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(MonoSingleton<U>.Instance.gameObject);
            }
            batched.Add(batchedBehavior);
        }

        public static void UnRegister(B batchedBehavior)
        {
            int ind = batched.IndexOf(batchedBehavior);
            if (ind > -1) {
                // modify loop index , if present
                if (i >= ind) {
                    --i;
                }
                --count;
                batched.RemoveAt(ind);
            }
        }
    }
}
