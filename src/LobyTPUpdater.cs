/*
 * Shows the saved technical points in a label. The shown value moves one point per frame toward
 * the stored value instead of jumping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobyTPUpdater : MonoBehaviour 
{
    public UILabel TPLabel;

    private int mPreviousTP;
    private int mCurrentTP;

    IEnumerator Start()
    {
        // The initial read waits 0.1 seconds. Until then, Update steps from the field's default of
        // 0.
        yield return new WaitForSeconds(0.1f);

        mPreviousTP = SaveLoadManager.getTechnicalPoint();

        TPLabel.text = mPreviousTP + "";
    }

    void Update()
    {
        mCurrentTP = SaveLoadManager.getTechnicalPoint();

        // Moves by one each frame. Going from 100 to 105 takes five frames.
        if(mPreviousTP != mCurrentTP)
        {
            if(mPreviousTP > mCurrentTP)
            {
                mPreviousTP--;
            }
            else
            {
                mPreviousTP++;
            }

            TPLabel.text = mPreviousTP + "";
        }

    }
}
