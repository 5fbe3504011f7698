using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    /// <summary>
    /// <see cref="ScriptableObject"/> that describes a tutorial a way of showing itself.
    /// </summary>
    [ElvaRen.Framework.Category("Tutorial")]
    public abstract class TutorialInfo : ScriptableObject, IUnitySerializable
    {
        #region Class Methods

        /// <summary>
        /// Makes the Tutorial visible.
        /// </summary>
        public abstract void Show();

        #endregion

        #region Serialization

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_Serialize"/> 
        /// </summary>
        public override void Unity_Serialize()
        {
        }

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_Deserialize"/> 
        /// </summary>
        public override void Unity_Deserialize()
        {
        }

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_RemapPPtrs"/> 
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
        }

        #endregion
    }
}
