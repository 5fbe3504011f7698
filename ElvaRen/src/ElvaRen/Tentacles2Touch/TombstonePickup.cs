/*
 * Places a tombstone from its data, shows a face on it, and cracks it when the creature comes
 * within the activation radius. Initialize sets the pose and the default face, then swaps in a
 * fetched image only if that image is non-null. Cracking unregisters it from the handler, spawns
 * pooled effects, increments the pickup counts in both save and session, broadcasts a
 * TombstoneInfo message and destroys the object.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.InGameInfo;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class TombstonePickup : MonoBehaviour
	{
        private Tombstone tombstone;
        public float activationRadius = 10;
        public Transform activationPrefab;
        public GameObject PlayOnDestroy;

        [SerializeField]
        protected Renderer _faceRenderer;
        private Material faceMaterial;

        [SerializeField]
        protected Texture defaultFace;

        public Tombstone Tombstone
        {
            get { return tombstone; }
        }
        void Awake()
        {
            // Reading .material gives this renderer its own material copy, so face swaps don't
            // alter others; Initialize relies on this running first.
            faceMaterial = _faceRenderer.material;
        }
        public void Initialize(Tombstone tombstone)
        {
            this.tombstone = tombstone;
            transform.localPosition = tombstone.position;
            transform.localRotation = tombstone.orientation;

            faceMaterial.SetTexture("_MainTex", defaultFace);
            if (tombstone.Person != null)
            {
                tombstone.Person.GetImageTexture(FacebookImageReceived, defaultFace);
            }
        }
        private void FacebookImageReceived(Texture facebookImage)
        {
            if (facebookImage != null)
                faceMaterial.SetTexture("_MainTex", facebookImage);
        }

        void Update()
        {
            // Compares squared lengths, avoiding a square root; with radius 10 the tombstone
            // cracks within distance 10.
            if ((Lemmy.Instance.transform.position - transform.position).sqrMagnitude <= activationRadius.Squared())
            {
                OnCracked();
            }
        }
        private void OnCracked()
        {
            MonoRSCSingleton<TombstoneHandler, TombstoneHandler.Creator>.Instance.RemoveTombstone(this);
            if (PlayOnDestroy != null)
            {
                PoolManager.generalPool.Spawn(PlayOnDestroy.transform, transform.position, transform.rotation);
            }
            MonoSingleton<SessionHandler>.Instance.SaveGame.TombstonesPickedUp++;
            SessionHandler.GameSession.TombstonesPickedUp++;
            ElvaRen.Framework.MessageSystem.Send<TombstoneInfo>(new TombstoneInfo(this.Tombstone), null);

            PoolManager.generalPool.Spawn(activationPrefab, transform.position, transform.rotation);
            // Destroying here keeps OnCracked from firing again on later frames.
            Destroy(gameObject);
        }
	}
}
