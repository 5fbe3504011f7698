/*
 * Tracks AspectRatioLocker cameras. When the requested resolution differs from the screen's, it
 * points their targetTexture at one shared RenderTexture and blits that texture to the screen from
 * its own camera's OnPostRender. Update polls the screen every frame. A size change reapplies the
 * resolution (scaled down when the screen is wider than the static MaxWidth), refreshes the
 * screen-inches multiplier, and sends ResolutionChanged and GameViewChanged. A change of ratio
 * sends AspectRatioChanged, which the lockers listen for. Static helpers derive a width and height
 * and route them through SetRenderTextureResolution, or through Screen.SetResolution when
 * UseScreenSetResolution is set.
 */
using System.Collections.Generic;
using UnityEngine;
using Serialization = UnityEngine.Serialization;
using static ElvaRen.Messages.Tentacles2Touch.GraphicsMessages;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;

namespace ElvaRen.Framework {
    public class AspectAndResolutionHandler : MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator> {
        /// <summary>
        /// Entries come from RegisterLocker and leave through UnregisterLocker. Registering the
        /// same locker twice stores two entries, and one Remove drops only one of them.
        /// </summary>
        private List<AspectRatioLocker> _lockers = new List<AspectRatioLocker>();
        /// <summary>
        /// Null while rendering goes straight to the backbuffer; a non-null value is what
        /// OnPostRender blits.
        /// </summary>
        public RenderTexture TargetTexture;
        public Material RenderMaterial;

        /// <summary>
        /// The last screen size seen by Update; a mismatch with Screen triggers the resolution
        /// refresh.
        /// </summary>
        private int ScreenWidth;
        private int ScreenHeight;

        public float MinAspect = 4f / 3f;
        public float MaxAspect = 16f / 9f;

        /// <summary>
        /// The cap currently applied, where -1 means no cap. Update compares it to the static
        /// MaxWidth, so assigning MaxWidth takes effect on the next frame.
        /// </summary>
        private int _maxWidth = -1;

        /// <summary>
        /// When true, SetRenderTextureResolution changes the real fullscreen resolution instead of
        /// using a render texture.
        /// </summary>
        public static bool UseScreenSetResolution = false;
        public static int MaxWidth = -1;


        private float _screenInchesMultiplier = 1;
        public float ScreenInchesMultiplier {
            get {
                return _screenInchesMultiplier;
            }
        }


        protected override void Awake() {
            base.Awake();

            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
            UpdateScreenSizeMultiplier();

            // Seeding the last-known ratio stops the first Update from sending AspectRatioChanged
            // unless the ratio really changed.
            _aspectRatio = (float)Screen.width / (float)Screen.height;

            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);

            // create blit render target
            TargetTexture = null;
            // The blit camera culls no layers and has a depth of 100000, so it renders after
            // lower-depth cameras and its OnPostRender draws over their output. It stays disabled
            // until a render texture exists.
            blitCamera = gameObject.AddComponent<Camera>();
            blitCamera.clearFlags = 0;
            blitCamera.depth = 100000;
            blitCamera.cullingMask = 0;
            blitCamera.enabled = false;
            blitCamera.eventMask = 0;
            
        }

        
        Camera blitCamera;

        /// <summary>
        /// With UseScreenSetResolution set, this only calls Screen.SetResolution. Otherwise a size
        /// equal to the screen's drops the texture so lockers render to the backbuffer, and any
        /// other size builds a new texture and gives it to each locker that allows it. For example,
        /// 1280x720 on a 1920x1080 screen takes the texture branch.
        /// </summary>
        public void SetRenderTextureResolution(int width, int height, bool pointFiltering = false) {
            if (UseScreenSetResolution) {
                Screen.SetResolution(width, height, true);
                return;
            }

            // if its the same size as the screen, dispose render target and zero all the users to keep rendering to backbuffer
            if (width == Screen.width && height == Screen.height) {
                for (int i = 0; i < _lockers.Count; i++) {
                    if (!_lockers[i].DontSetRenderTexture) {
                        _lockers[i].Cam.targetTexture = null;
                    }
                }

                // release our rt if we still have one
                if (TargetTexture != null) {    
                    TargetTexture.Release();
                    TargetTexture = null;
                }

                // turn off our blit camera
                blitCamera.enabled = false;

            }
            else {

                // The old texture is released before it is replaced, and every locker that uses it
                // is reassigned below to the new one.
                if (TargetTexture != null) { 
                    TargetTexture.Release();
                }

                TargetTexture = new RenderTexture(width, height, 1);


                if (pointFiltering) {
                    TargetTexture.filterMode = FilterMode.Point;
                }

                // turn back on blit camera
                blitCamera.enabled = true;

                // tell everyone to render to us
                for (int i = 0; i < _lockers.Count; i++) {
                    if (!_lockers[i].DontSetRenderTexture) {
                        _lockers[i].Cam.targetTexture = TargetTexture;
                    }
                }
            }

        }

        

        public void RegisterLocker(AspectRatioLocker locker) {
            _lockers.Add(locker);

            // A locker that registers after the texture exists gets it immediately, so late
            // cameras match earlier ones.
            if (!locker.DontSetRenderTexture && TargetTexture != null) {
                locker.Cam.targetTexture = TargetTexture;
            }
        }
        
        public void UnregisterLocker(AspectRatioLocker locker) {
            _lockers.Remove(locker);
        }



        private float _aspectRatio;
        private void Update() {
            if (MaxWidth != _maxWidth) {
                SetMaxWidth(MaxWidth);
            }

            float aspect = (float)Screen.width / (float)Screen.height;

            if (ScreenWidth != Screen.width || ScreenHeight != Screen.height) {
                
                // Example: a _maxWidth of 1280 on a 2560x1440 screen gives a multiplier of 0.5 and
                // a 1280x720 texture. On a 1024-wide screen the full size is requested, which
                // drops the texture.
                if (_maxWidth != -1 && Screen.width > _maxWidth) {
                    float multiplier = (float)_maxWidth / (float)Screen.width;
                    SetRenderTextureResolution(Mathf.RoundToInt((float)multiplier * Screen.width), Mathf.RoundToInt((float)multiplier * Screen.height));
                }
                else {
                    SetRenderTextureResolution(Screen.width, Screen.height);
                }
                
                // The size is stored after it is applied, so the next frame sees no change and
                // does not repeat the work.
                ScreenWidth = Screen.width;
                ScreenHeight = Screen.height;
                UpdateScreenSizeMultiplier();

                MessageSystem.Send(new ResolutionChanged(), null);
                MessageSystem.Send(new GameViewChanged(Input.deviceOrientation), null);
            }

            // The ratio is checked apart from the size, so a resize that keeps the same ratio
            // sends no AspectRatioChanged; the comparison uses exact float equality.
            if (aspect != this._aspectRatio) {
                this._aspectRatio = aspect;
                MessageSystem.Send(new AspectRatioChanged(this._aspectRatio), null);
            }
        }


        public void UpdateScreenSizeMultiplier() {
            // The multiplier comes from a tweakable curve evaluated at the x value of
            // ScreenTools.ScreenSizeInches.
            _screenInchesMultiplier = TweakableData.Instance.ScreenInchesTargetSizeMultiplier.Evaluate(ScreenTools.ScreenSizeInches.x);
        }

        public void SetMaxWidth(int maxWidth) {

            _maxWidth = maxWidth;
            // The cap is applied at once only when the screen is wider than it; otherwise no
            // resolution call is made here.
            if (_maxWidth != -1 && Screen.width > _maxWidth) {
                float multiplier = (float)_maxWidth / (float)Screen.width;
                SetRenderTextureResolution(Mathf.RoundToInt((float)multiplier * Screen.width), Mathf.RoundToInt((float)multiplier * Screen.height));
            }
        }


        /// <summary>
        /// Called for this object's blit camera. While a texture is active, it copies that texture
        /// to the screen through the SimpleBlit material, which is created on first use.
        /// </summary>
        public void OnPostRender() {
            
            // if we are rendering to the backbuffer, there is no need for blit
            if (TargetTexture == null) {
                // do nothing!
                return;
            }
            
            // create render material if we don't already have one
            if (!RenderMaterial) { 
                RenderMaterial = new Material(Shader.Find("SimpleBlit"));
            }

            Graphics.Blit(TargetTexture, RenderMaterial);
        }

        /// <summary>
        /// The width follows the screen ratio: a height of 720 on a 1920x1080 screen gives
        /// round(720 * 1.778) = 1280.
        /// </summary>
        public static void SetResolutionFromHeight(int newHeight) {
            float aspect = (float)Screen.width / (float)Screen.height;

            MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator>.Instance.SetRenderTextureResolution(Mathf.RoundToInt(newHeight * aspect), newHeight);
        }

        /// <summary>
        /// The pixel count becomes the shorter side. For 540 pixels, a 1920x1080 screen gives
        /// 960x540 and a 1080x1920 screen gives 540x960. A square screen takes the else branch.
        /// </summary>
        public static void SetResolutionFromSlimmest(int pixels, bool pointFiltering = false) {
            float aspect = (float)Screen.width / (float)Screen.height;
            
            if (aspect > 1f) {
                MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator>.Instance.SetRenderTextureResolution(Mathf.RoundToInt(aspect * pixels), pixels, pointFiltering);
            }
            else {
                MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator>.Instance.SetRenderTextureResolution(pixels, Mathf.RoundToInt(pixels / aspect), pointFiltering);
            }
        }

        #region RSC
        /// <summary>
        /// TargetTexture and RenderMaterial are written as object references, and Unity_RemapPPtrs
        /// later swaps them for their replacement instances.
        /// </summary>
        public override void Unity_Serialize() {
            Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(TargetTexture);
            Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(RenderMaterial);
            Serialization.SerializedStateWriter.Instance.WriteSingle(MinAspect);
            Serialization.SerializedStateWriter.Instance.WriteSingle(MaxAspect);
        }

        public override void Unity_Deserialize() {
            TargetTexture = Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as RenderTexture;
            RenderMaterial = Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Material;
            MinAspect = Serialization.SerializedStateReader.Instance.ReadSingle();
            MaxAspect = Serialization.SerializedStateReader.Instance.ReadSingle();
        }

        public override void Unity_RemapPPtrs() {
            if (TargetTexture != null) {
                TargetTexture = Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(TargetTexture) as RenderTexture;
            }
            if (RenderMaterial != null) {
                RenderMaterial = Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(RenderMaterial) as Material;
            }
        }
        #endregion
        /// <summary>
        /// Gives MonoRSCSingleton the resource path string for this handler.
        /// </summary>
        public struct Creator : SingletonCreator {
            public string ResourcePath {
                get { return "Core/RSC_AspectAndResolutionHandler"; }
            }
        }
    }
}
