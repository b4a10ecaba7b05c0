// Stand-in for Stan's Android Native pop-ups (global namespace): AndroidMessage (an OK box),
// AndroidDialog (a yes/no box) and AN_PoupsProxy. Nothing is shown: each box is recorded in
// AndroidMessage.Shown / AndroidDialog.Shown, and on the next frame answers: a message with OK, a
// dialog with AndroidDialog.DefaultAnswer (YES unless a test sets it). Engine.Reset clears both.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, CLOSED }

public enum AndroidMessageResult { OK, CLOSED }

public class AndroidMessage
{
	public static readonly List<AndroidMessage> Shown = new List<AndroidMessage>();

	static AndroidMessage()
	{
		Engine.OnReset += () => Shown.Clear();
	}

	public string title;
	public string message;
	public Action<AndroidMessageResult> ActionComplete = delegate { };

	public static AndroidMessage Create(string title, string message)
	{
		AndroidMessage m = new AndroidMessage { title = title, message = message };
		Shown.Add(m);
		Debug.Log("AndroidMessage: " + title + ": " + message);
		Engine.RunOnMainThread(() => m.ActionComplete(AndroidMessageResult.OK));
		return m;
	}
}

public class AndroidDialog
{
	public static readonly List<AndroidDialog> Shown = new List<AndroidDialog>();

	/// <summary>The answer every dialog gives.</summary>
	public static AndroidDialogResult DefaultAnswer = AndroidDialogResult.YES;

	static AndroidDialog()
	{
		Engine.OnReset += () => { Shown.Clear(); DefaultAnswer = AndroidDialogResult.YES; };
	}

	public string title;
	public string message;
	public Action<AndroidDialogResult> ActionComplete = delegate { };

	public static AndroidDialog Create(string title, string message)
	{
		AndroidDialog d = new AndroidDialog { title = title, message = message };
		Shown.Add(d);
		Debug.Log("AndroidDialog: " + title + ": " + message);
		AndroidDialogResult answer = DefaultAnswer;
		Engine.RunOnMainThread(() => d.ActionComplete(answer));
		return d;
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message)
	{
		AndroidMessage.Create(title, message);
	}
}
