/*
 * Each time a LemmySpawned message arrives, restarts the CurveMover on the same GameObject so its
 * curve motion begins again on every spawn.
 */
using System;


using UnityEngine;
using Object = UnityEngine.Object;


using ElvaRen.Framework;

using ElvaRen.Tentacles2Touch;

using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;


[RequireComponent(typeof(CurveMover))]
public class CurveMoverReset : MonoBehaviour
{
    CurveMover mover;


    void Start()
    {
        mover = GetComponent<CurveMover>();


        MessageSystem.Register<LemmySpawned>(LemmySpawned, gameObject);
    }


    void OnDestroy()
    {
        // Matches the registration made in Start.
        MessageSystem.UnRegister<LemmySpawned>(LemmySpawned);
    }


    void LemmySpawned(LemmySpawned message)
    {
        mover.Restart();
    }
}
