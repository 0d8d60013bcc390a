// The host's part of the main menu after a World Cup won with 5500 points: the objects that the
// scripts look up, their real components, a few frames, then what they produced.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static void Main() {
		new GameObject("Ads").AddComponent<ads>();
		Text info = new GameObject("AdmobInfo").AddComponent<Text>();
		GameObject credits = new GameObject("CreditsText");
		credits.AddComponent<Text>();
		credits.AddComponent<cashText>();
		Console.WriteLine("Credits before: " + credits.GetComponent<Text>().text);

		new GameObject("Jumping Canvas").AddComponent<results>().currentWCPlace = 79;
		results.contestList[79].wcPoints = 5500;
		new GameObject("gpg").AddComponent<gpg>();
		WCFinalBox box = new GameObject("WCFinalBox").AddComponent<WCFinalBox>();
		box.ok1 = new GameObject("ok1");
		box.ok2 = new GameObject("ok2");
		box.ok3 = new GameObject("ok3");
		box.ok4 = new GameObject("ok4");
		box.ok5 = new GameObject("ok5");
		foreach(GameObject ok in new[] { box.ok1, box.ok2, box.ok3, box.ok4, box.ok5 })
			ok.SetActive(false);
		box.cashTxt = new GameObject("Cash").AddComponent<Text>();

		for(int i = 0; i < 3; i++)
			Host.Frame(0.02f);

		Console.Write("AdmobInfo:\n" + info.text);
		Console.WriteLine("Reward: " + box.cashTxt.text + " (ok marks on: " + Array.FindAll(new[] { box.ok1, box.ok2, box.ok3, box.ok4, box.ok5 }, ok => ok.activeSelf).Length + ")");
		Console.WriteLine("Credits after: " + credits.GetComponent<Text>().text);
		Application.Quit();
		Console.WriteLine("Sleep timeout after quit: " + Screen.sleepTimeout);
	}
}
