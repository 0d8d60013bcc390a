using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, empty PlayerPrefs, time 0 and the game's statics as at start.
public class Scene {
	protected StringWriter log = new StringWriter();

	public Scene() {
		Host.Reset();
		Console.SetOut(log);
		ads._this = null;
		ads.bRemoveTrue = false;
		starter.kombi = new int[80];
		starter.kaski = new int[80];
		starter.narty = new int[80];
		gpg.onlinePoints = 0;
		gpg.scoreFromLeadLoaded = false;
		results.contestList = new jumperInfo[80];
		results.teamsList = new teamInfo[20];
	}

	// An inactive object, so the fields of what is added to it can be set before OnEnable.
	protected static GameObject Obj(string name, Transform parent = null) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.SetActive(false);
		return g;
	}

	protected static T Add<T>(string name, Transform parent = null) where T : Component, new() {
		return Obj(name, parent).AddComponent<T>();
	}
}
