/*
 * Keeps a list of ad placements loaded through TJManager.system. StartCR waits until
 * TJManager.system exists, stops for good if it reports isDummy, and otherwise waits for
 * isInitialised before starting PlacementCR. That coroutine cycles through the placements forever,
 * one at a time: a placement that is not yet available is requested, the loop waits while the
 * request is in flight, then pauses for that placement's success or failure delay, raising
 * onPlacementAvailable after a successful request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TapjoyAssistant : MonoBehaviour
{
    public static event Action<string> onPlacementAvailable;

    [Serializable]
    public class Placement
    {
        [Tooltip("Name of placement as set up in Tapjoy dashboard")]
        public string name;

        [Tooltip("Maximum number of requests (set to 0 for unlimited")]
        public int maxRequests;    //zero means unlimited

        [NonSerialized]
        public int requestCount;

        public bool enabled = true;

        [Tooltip("Time to wait after request success")]
        public float successWait = 1f;

        [Tooltip("Time to wait after request failure")]
        public float failWait = 30f;
    }

    [SerializeField]
    public List<Placement> placements;

    /// <summary>
    /// Set in Awake, so the most recently awakened component is the one returned.
    /// </summary>
    public static TapjoyAssistant instance { get; private set; }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(StartCR());
    }

    private IEnumerator StartCR()
    {
        while (!TJManager.system)
        {
            yield return null;
        }

        if (TJManager.system.isDummy)
        {
            yield break;
        }

        while (!TJManager.system.isInitialised)
        {
            yield return null;
        }

        StartCoroutine(PlacementCR());
        yield return null;
    }

    /// <summary>
    /// Appends to placements, so the list must already exist; PlacementCR reads Count on every pass
    /// and picks the new entry up.
    /// </summary>
    public void AddPlacement(string name, int maxRequests = 0, float successWait = 1f, float failWait = 60f)
    {
        Placement placement = new Placement();
        placement.name = name;
        placement.maxRequests = maxRequests;
        placement.successWait = successWait;
        placement.failWait = failWait;
        placements.Add(placement);
    }

    private IEnumerator PlacementCR()
    {
        while(true)
        {
            for (int i = 0; i < placements.Count; i++)
            {
                Placement placement = placements[i];
                float successWait = placement.successWait;
                float failWait = placement.failWait;
                // Stays at 1 second when the placement is already available or the callback never
                // fires; otherwise the callback replaces it with successWait or failWait before
                // the pause below.
                float wait = 1f;

                // With maxRequests 3, the pass after the third request disables the placement for
                // good.
                if (placement.maxRequests > 0 && placement.requestCount == placement.maxRequests && placement.enabled)
                {
                    placement.enabled = false;
                }

                // Disabled placements skip the pause below entirely.
                if(!placement.enabled)
                    continue;

                if (!TJManager.system.IsPlacementAvailable(placement.name))
                {
                    placement.requestCount++;
                    TJManager.system.RequestPlacement(placement.name, delegate(bool success, string placementName) {
                        wait = success ? successWait : failWait;
                        if(success && onPlacementAvailable != null)
                        {
                            onPlacementAvailable(placement.name);
                        }
                    });

                    while(TJManager.system.isRequestingPlacement)
                        yield return null;
                }


                yield return new WaitForSeconds(wait);
            }
            // Yielding one frame per full pass keeps the loop from spinning without ever yielding
            // when every placement is disabled.
            yield return null;
        }
    }
}
