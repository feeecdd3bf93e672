/*
 * Shows or hides two groups of objects by billing init state: Awake starts BillingManager.init,
 * and every FixedUpdate step turns the first group on and the second off while BillingManager or
 * IOSBillingManager reports init, and the reverse otherwise.
 */
using UnityEngine;

public class Billing : MonoBehaviour {
    public GameObject[] objectToEnbaleOnInit;
    public GameObject[] objectToDisableOnInit;

    void Awake()
    {
        BillingManager.init();
    }

    void FixedUpdate()
    {
        if (BillingManager.isInited || IOSBillingManager.IsInit)
        {
            foreach (var o in objectToEnbaleOnInit)
                o.SetActive(true);

            foreach (var o in objectToDisableOnInit)
                o.SetActive(false);
        }
        else
        {
            foreach (var o in objectToEnbaleOnInit)
                o.SetActive(false);

            foreach (var o in objectToDisableOnInit)
                o.SetActive(true);
        }
    }
}
