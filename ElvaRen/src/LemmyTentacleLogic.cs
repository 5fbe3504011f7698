/*
 * Drives a creature's tentacle tips and its single claw, reacting to spawn, death, shoot and
 * release messages registered in Awake. Awake builds the combined tentacle objects and the claw,
 * but tentacle tips exist only after ApplyTentacleToTips is first called; until then the tip loops
 * do nothing and shots are ignored. Each FixedUpdate sums the pull of every connected tip into one
 * force on this object's rigidbody.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class LemmyTentacleLogic : MonoBehaviour
{
    public LemmyTentacleLogic()
    {
    }

    protected internal LemmyTentacleLogic(System.UIntPtr dummy) : base(dummy)
    {
    }

    public GameObject body;
    public GameObject clawRoot;
	public Transform eyeEndLocation;
	public Transform chewLocation;
    public LemmyMaterialAnimator materialAnimator;
    /// <summary>
    /// Sized to TENTACLE_COUNT in Awake; ApplyTentacleToTips fills its tentacles and hands them to
    /// the tips by index.
    /// </summary>
    private LemmyCombinedTentacle combinedTentacles;
    public LemmyCombinedTentacle combinedClawTentacles;
    public Material clawTentacleMaterial;
    public Tentacle clawTentaclePrefab;
    private readonly List<TentacleTip> tentacleTips = new List<TentacleTip>();
    private Claw theOneClaw;
    /// <summary>
    /// Holds only theOneClaw, so GetAvailableClaw returns either it or null.
    /// </summary>
    private readonly List<Claw> claws = new List<Claw>();

    private static int TENTACLE_COUNT = 3;
    private static int CLAW_COUNT = 9;

    void Awake() {
        MessageSystem.Register<ShootTentaclesAtTransforms>(ShootTentaclesAtTransforms, this);
        MessageSystem.Register<LemmyDeath>(LemmyDeath, this);
        MessageSystem.Register<LemmySpawned>(LemmySpawned, this);
        MessageSystem.Register<ReleaseAllTentacles>(ReleaseAllTentacles, this);

        combinedTentacles = LemmyCombinedTentacle.Create(TENTACLE_COUNT);

        // The claw tentacles are built from the prefab here, before Claw.Create is handed the
        // first of them.
        combinedClawTentacles = LemmyCombinedTentacle.Create(CLAW_COUNT);
        combinedClawTentacles.CreateBasedOn(clawTentaclePrefab);

        theOneClaw = Claw.Create(clawRoot.transform, this, combinedClawTentacles.Tentacles[0]);
        claws.Add(theOneClaw);
    }

    private void LemmyDeath(LemmyDeath message) {
        HideTentacles();    
    }

    public void HideTentacles() {
        for (int i = 0; i < tentacleTips.Count; i++) {
            tentacleTips[i].tentacle.gameObject.SetActive(false);
        }

        combinedTentacles.gameObject.SetActive(false);
        theOneClaw.gameObject.SetActive(false);
    }

    private void LemmySpawned(LemmySpawned message) {
        ShowTentacles();  
    }

    public void ShowTentacles() {
        combinedTentacles.gameObject.SetActive(true);

        for (int i = 0; i < tentacleTips.Count; i++) {
            tentacleTips[i].tentacle.gameObject.SetActive(true);
        }

        theOneClaw.gameObject.SetActive(true);
    }

    public void HideTipsAndClawsInBody(){ 
        for (int i = 0; i < tentacleTips.Count; i++)
        {
            tentacleTips[i].HideInBody();
        }

        for (int i = 0; i < claws.Count; i++) {
            claws[i].HideInBody();
        }
    }

    public void PopOutClaw() {
        theOneClaw.Reappear();
    }

    void FixedUpdate()
    {
        EvaluateTentacleConnectionForce();        
    }

    /// <summary>
    /// Only busy tips are reset; tips already available are left as they are.
    /// </summary>
    private void ReleaseAllTentacles(ReleaseAllTentacles message) {
        for (int i = 0; i < tentacleTips.Count; i++)
        {
            if (!tentacleTips[i].isAvailable) {
                tentacleTips[i].ToIdle();
            }
        }
    }

    /// <summary>
    /// Weights the earliest and latest connected tips by the two tweak values. With
    /// emphasizeLastShotTentacle at 2, the earliest tip's force is added once in the loop and once
    /// more below, for a total weight of 2. With one tip connected it is both earliest and latest,
    /// so its weight is emphasizeLastShotTentacle plus emphasizeFirstShotTentacle minus 1.
    /// </summary>
    private void EvaluateTentacleConnectionForce(){
        Vector3 force = Vector3.zero;
        Vector3 earliestForce = Vector3.zero;
        Vector3 latestForce = Vector3.zero;
        // A value of -1 marks that no connected tip has been seen yet.
        float earliestTime = -1;
        float latestTime = -1;

        for (int i = 0; i < tentacleTips.Count; i++)
        {
            if (tentacleTips[i].isConnected)
            {
                Vector3 tmpForce = tentacleTips[i].GetConnectionForce(transform.position, Time.fixedDeltaTime);
                if (earliestTime == -1 || tentacleTips[i].connectionTime < earliestTime) {
                    earliestTime = tentacleTips[i].connectionTime;
                    earliestForce = tmpForce;
                }
                if (latestTime == -1 || tentacleTips[i].connectionTime > latestTime) {
                    latestTime = tentacleTips[i].connectionTime;
                    latestForce = tmpForce;
                }

                force += tmpForce;
            }
        }

        force += (TweakableData.Instance.emphasizeLastShotTentacle - 1) * earliestForce;
        force += (TweakableData.Instance.emphasizeFirstShotTentacle - 1) * latestForce;

        rigidbody.AddForce(force);
    }

    /// <summary>
    /// Picks a tip in priority order: the first available tip, else the connected tip with the
    /// greatest connectionTime, else the shooting tip with the greatest shootingTime, else null. A
    /// tip that is both connected and shooting is taken as connected first.
    /// </summary>
    public TentacleTip GetNextTentacle() {
        float earliestShootTime = -1;
        int earliestShootIndex = -1;
        float latestShootTime = -1;
        int latestShootIndex = -1;

        for (int i = 0; i < tentacleTips.Count; i++)
        {
            // Returning here skips the scan of the remaining tips entirely.
            if (tentacleTips[i].isAvailable) {
                return tentacleTips[i];
            }
            if (tentacleTips[i].isConnected) {
                if (earliestShootTime == -1 || tentacleTips[i].connectionTime > earliestShootTime) {
                    earliestShootTime = tentacleTips[i].connectionTime;
                    earliestShootIndex = i;
                }
            }
            if (tentacleTips[i].isShooting) {
                if (latestShootTime == -1 || tentacleTips[i].shootingTime > latestShootTime) {
                    latestShootTime = tentacleTips[i].shootingTime;
                    latestShootIndex = i;
                }
            }
        }

        if (earliestShootIndex != -1) {
            return tentacleTips[earliestShootIndex];
        }

	    if (latestShootIndex != -1) {
            return tentacleTips[latestShootIndex];
        }

        return null;
    }

    public Claw GetAvailableClaw() {
        for (int i = 0; i < claws.Count; i++) {
            if (claws[i].isAvailable) {
                return claws[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Pairs transforms and tips by index, so the first transform goes to the first tip; transforms
    /// beyond the tip count are dropped, and tips beyond the transform count are not shot.
    /// </summary>
    public void ShootTentaclesAtTransforms(ShootTentaclesAtTransforms message) {
        Transform[] arr = message.Tentacles;
        for (int i = 0; i < arr.Length; i++) {
            if (i >= tentacleTips.Count) {
                break;
            }

            // The direction is the world offset from this object to the target, not a normalized
            // vector.
            tentacleTips[i].Shoot(arr[i].position - transform.position, transform.position);
        }
    }    

    /// <summary>
    /// The first call creates one tip per index from 0 to TENTACLE_COUNT - 1 under body; every
    /// later call keeps the same tips and swaps each one onto the rebuilt tentacle at its index.
    /// </summary>
    public void ApplyTentacleToTips(Tentacle tentaclePrefab) {
        combinedTentacles.CreateBasedOn(tentaclePrefab);
        
        if (tentacleTips.Count == 0) {
            // Create tentacle tips.
            for (int i = 0; i < TENTACLE_COUNT; i++) {
                TentacleTip newTip = TentacleTip.Create(body.transform, combinedTentacles.Tentacles[i]);
                tentacleTips.Add(newTip);
            }
        } else {
            for (int i = 0; i < tentacleTips.Count; i++) {
                tentacleTips[i].ChangeTentacle(tentaclePrefab, combinedTentacles.Tentacles[i]);
            }
        }
    }
}
