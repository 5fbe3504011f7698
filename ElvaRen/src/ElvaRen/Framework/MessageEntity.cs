using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// Marks the root of a message entity. Entity-routed registrations and sends made on any object
    /// of its hierarchy walk up to this component, so the whole hierarchy shares one entity id: the
    /// id of this component's game object. MessageSystem maps the hierarchy on the first
    /// EntityRegister made in it.
    /// </summary>
    public class MessageEntity : MonoBehaviour
    {
        private void OnDestroy()
        {
            MessageSystem.UnRegisterSignalEntity(this);
        }
    }
}
