/*
 * Passes title, message text, subject and recipients to AndroidSocialGate.SendMail, with three
 * line breaks placed before the message.
 */
using System;
using System.Text;
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;

[ActionCategory("StarRaid")]
public class SendMailToDeveloper : FsmStateAction
{
	public FsmString title;
	public FsmString subject;
	public FsmString message;
	public FsmString recipients;
	public SendMailToDeveloper(){}
	public override void OnEnter(){
		// Overwrites any subject set in the editor with the version string stored under the
		// "Version" PlayerPrefs key.
		subject.Value = "Star Raid Version : " + PlayerPrefs.GetString ("Version");
		string content = "\n\n\n";
		if (message.Value != null && message.Value.Length > 0) {
			content += message.Value;
		}
		AndroidSocialGate.SendMail(title.Value, content, subject.Value, recipients.Value, null);
        Finish();
	}
}
