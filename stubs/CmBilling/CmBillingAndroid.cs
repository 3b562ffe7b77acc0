// Stand-in for the carrier billing SDK (CmBillingAndroid): no payment is ever made; it answers "failed" unless a test
// has said that the user pays that billing index.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CmBillingAndroid
{
	static readonly CmBillingAndroid instance = new CmBillingAndroid();
	static readonly HashSet<string> paid = new HashSet<string>(), activated = new HashSet<string>();

	public static CmBillingAndroid Instance { get { return instance; } }

	public void InitializeApp() { Console.Out.WriteLine("CmBilling initialized"); }

	/// <summary>Bills an index; answers at once with SendMessage(methodName, "index|code") to the active object of
	/// that name: code 1 paid, 2 failed.</summary>
	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string objectName, string methodName)
	{
		Console.Out.WriteLine("DoBilling " + billingIndex);
		bool pays = paid.Contains(billingIndex);
		if (pays)
			activated.Add(billingIndex);
		string answer = billingIndex + "|" + (pays ? "1" : "2");
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Console.Out.WriteLine("CmBilling: no object " + objectName + " for the answer " + answer);
			return;
		}
		Console.Out.WriteLine("CmBilling answer " + answer + " to " + objectName + "." + methodName);
		target.SendMessage(methodName, answer);
	}

	/// <summary>True only for an index already answered paid.</summary>
	public bool GetActivateFlag(string billingIndex) { return activated.Contains(billingIndex); }

	public bool IsMusicEnabled() { return true; }

	public void ExitWithUI() { Application.Quit(); }

	/// <summary>Stand-in only, for tests: the user pays when that index is billed from now on.</summary>
	public void SetPaid(string billingIndex) { paid.Add(billingIndex); }

	/// <summary>Stand-in only: forgets the indices set paid and those answered paid.</summary>
	public static void Reset()
	{
		paid.Clear();
		activated.Clear();
	}
}
