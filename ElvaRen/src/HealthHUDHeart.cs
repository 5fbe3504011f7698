/*
 * Drives one heart icon in a health display: SetFraction sets a sprite's fill and switches between
 * a gain animation for partial values and a full-heart animation at 1. Calls made while the object
 * is inactive are stored and replayed by OnEnable, with -1 meaning nothing is pending.
 */
using UnityEngine;
public class HealthHUDHeart : MonoBehaviour
{
    public HealthHUDHeart()
    {
    }

    protected internal HealthHUDHeart(System.UIntPtr dummy) : base(dummy)
    {
    }

    private void Awake()
    {
        this.fillableHeart.fillAmount = 0f;
        this.HealthGainAnim.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        if (this.setFractionWhileDisabled == -1f)
        {
            return;
        }
        this.SetFraction(this.setFractionWhileDisabled);
        this.setFractionWhileDisabled = -1f;
    }
    public void SetFraction(float fraction)
    {
        if (!base.gameObject.activeInHierarchy)
        {
            this.setFractionWhileDisabled = fraction;
            return;
        }
        if (fraction < 1f)
        {
            this.fullHeartAnim.gameObject.SetActive(false);
            // The gain animation restarts only when the value changed, so setting the same partial
            // fraction twice does not replay it.
            if (fraction != this.lastFractionSet)
            {
                this.HealthGainAnim.gameObject.SetActive(true);
                this.HealthGainAnim.PlayClip(this.HealthGainAnimClip);
            }
        }
        else if (this.lastFractionSet != 1f)
        {
            this.HealthGainAnim.gameObject.SetActive(false);
            this.fullHeartAnim.gameObject.SetActive(true);
            this.fullHeartAnim.PlayClip(this.fullHeartClip);
        }
        this.lastFractionSet = fraction;
        this.fillableHeart.fillAmount = fraction;
    }
    public UISprite fillableHeart;
    public RealTimeAnimation fullHeartAnim;
    public AnimationClip fullHeartClip;
    public RealTimeAnimation HealthGainAnim;
    public AnimationClip HealthGainAnimClip;
    public ParticleSystem lostHeartParticles;
    /// <summary>
    /// Negative infinity matches no fraction, so the first SetFraction call always plays an
    /// animation, whether it gets 0.5 or 1.
    /// </summary>
    private float lastFractionSet = float.NegativeInfinity;
    private float setFractionWhileDisabled = -1f;
}
