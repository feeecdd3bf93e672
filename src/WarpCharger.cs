/*
 * Tracks a warp charge from 0 to MaxChargingLevel, shown as "level/max" text, using the legacy
 * Animation component. chargingUp raises the level one step and plays a completion sound and clip
 * at the maximum. getChargingEnergy spends the whole charge, plays WarpOn and queues the recharge
 * clip.
 */
using UnityEngine;

public class WarpCharger : MonoBehaviour {

    public TextMesh WarpCountText;

    private AudioSource mChargingSound = null;
    private AudioSource mChargingCompleteSound = null;
    private int mChargingLevel = 0;
    public int ChargingLevel
    {
        get
        {
            return mChargingLevel;
        }
        // Every assignment refreshes the text, so changes should go through this property.
        set
        {
            mChargingLevel = value;
            WarpCountText.text = "" + mChargingLevel + "/" + MaxChargingLevel;
        }
    }
    public int MaxChargingLevel = 4;

	// Use this for initialization
	void Awake () {
        // Needs at least two AudioSources: the first for charging and the second for completion.
        AudioSource[] audios = GetComponents<AudioSource>();
        mChargingSound = audios[0];
        mChargingCompleteSound = audios[1];
        WarpCountText.text = "" + mChargingLevel + "/" + MaxChargingLevel;
	}

    void chargingUp()
    {
        if (mChargingLevel < MaxChargingLevel)
        {
            ++ChargingLevel;
        }
        

        // With a maximum of 4, the call that moves the level from 3 to 4 starts the completion;
        // later calls replay it only when the clip has stopped.
        if (mChargingLevel == MaxChargingLevel )
        {
            if (!GetComponent<Animation>().IsPlaying("WarpEndCharge"))
            {
                mChargingCompleteSound.Play();
                GetComponent<Animation>().Play("WarpEndCharge");
            }            
        }        
    }

    void playCharginSound ()
    {
        mChargingSound.Play();
    }

    public int getChargingEnergy (Vector3 warpPoint)
    {
        int ret = mChargingLevel;
        // No charge is given while WarpOn is still playing. For example, a level of 3 otherwise
        // returns 3 and resets the level to 0.
        if (GetComponent<Animation>().IsPlaying("WarpOn"))
        {
            return 0;
        }

        
        if (ret < 0)
        {
            return 0;
        }

        GetComponent<Animation>().Play("WarpOn");
        GetComponent<Animation>().PlayQueued("WarpChargeWithEvent");
        
        // The warp spends the charge; the queued clip charges it up again.
        ChargingLevel = 0;
        return ret;
    }

    public void stop()
    {
        GetComponent<Animation>().Stop();
    }

    void setShipGUIColor(GUITexture guiShip, Color color)
    {
        guiShip.GetComponent<GUITexture>().color = color;
    }
}
