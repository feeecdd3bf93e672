/*
 * Shows one shared speech box with a character icon, name and message, scales it open with a
 * tween, and closes it after a delay unless it was skipped or replaced. Show registers or falls
 * back to the lobby's box, resets the skip flag and log ID, then starts the show coroutine on that
 * instance. Skip flags the current message and publishes its log ID to ShowLog.SkipID.
 */
using UnityEngine;
using System.Collections;

public class Talkbox : MonoBehaviour
{
    public AudioClip OpenSound;
    public AudioClip CloseSound;
    public UILabel CharName;
    public UILabel Message;
    public UISprite CharIcon;

    static Talkbox mInstance;

    bool mIsSkip = false;

    int mLogID = -1;

    void Awake()
    {
        mInstance = this;
    }

    public static void Show(string charIconSpriteName, string charName, string message, float delayNext, int logID)
    {
        if (mInstance == null)
        {
            // Falls back to the lobby UI's box and activates it when no instance has registered
            // through Awake.
            mInstance = LobyUI.Instance.TalkBox;
            mInstance.gameObject.SetActive(true);
        }
        if (mInstance.OpenSound != null)
            SoundManager.PlaySFX(mInstance.OpenSound,false);

        // The open tween plays only when the box is not already fully open, meaning its y scale is
        // below 1.
        if (mInstance.transform.localScale.y < 1.0f)
            mInstance.gameObject.GetComponent<TweenScale>().PlayForward();

        mInstance.mLogID = logID;
        mInstance.mIsSkip = false;

        mInstance.StartCoroutine(mInstance.show(charIconSpriteName, charName, message, delayNext));
    }

    IEnumerator show(string charIconSpriteName, string charName, string message, float delayNext)
    {
        CharName.text = charName;
        Message.text = message;
        CharIcon.spriteName = charIconSpriteName;

        // A zero or negative delay becomes 5 seconds, so the wait below lasts 5.1 s.
        if (delayNext <= 0.0f)
            delayNext = 5.0f;

        yield return new WaitForSeconds(delayNext + 0.1f);

        // Exits without closing if Skip ran or a later Show changed the texts, so an older
        // coroutine does not hide a newer message; a repeat of identical texts is not told apart.
        if (mIsSkip || CharName.text.CompareTo(charName) != 0 || Message.text.CompareTo(message) != 0)
            yield break;

        // With a delay of 0.21 s or less, the box snaps shut with no sound or tween; otherwise the
        // reverse tween gets 0.21 s before y scale is forced to 0.
        if (delayNext > 0.21f)
        {
            if (mInstance.CloseSound != null)
                SoundManager.PlaySFX(mInstance.CloseSound, false);
            GetComponent<TweenScale>().PlayReverse();
            yield return new WaitForSeconds(0.21f);
        }            

        this.gameObject.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
    }

    public void Skip()
    {
        mIsSkip = true;
        ShowLog.SkipID = mLogID;

        // Only a fully open box plays the close sound and reverse tween; a box that is mid-tween
        // is only flagged.
        if (transform.localScale.y == 1.0f)
        {
            if(mInstance.CloseSound != null)
            SoundManager.PlaySFX(mInstance.CloseSound, false);
            GetComponent<TweenScale>().PlayReverse();
        }
    }
}
