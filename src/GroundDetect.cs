/*
 * When a collider leaves this trigger, it calls DestroyAPS on itself and starts gameManager's
 * CreateDesign coroutine.
 */
using UnityEngine;

public class GroundDetect : MonoBehaviour
{
    public GameManager gameManager;

    void OnTriggerExit(Collider coll)
    {
        base.gameObject.DestroyAPS();
        gameManager.StartCoroutine(gameManager.CreateDesign());
    }
}
