/*
 * Turns a level scene into plain text lines by reading what is currently visible: which renderers
 * are on, which meshes are set, and the digits a number row shows. Lines yields nothing unless
 * BalanceLevel._this is set. Otherwise it walks a fixed order: goods, timer, level and scores,
 * missions, office and workers, other jobs, info panel, train and rent, open panels, and tutorial.
 * The helpers each turn one kind of object into a phrase, and most of them read numbers through
 * Shown. Nothing is cached, so every call searches the scene again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// The level part of `look`: what a player of a level scene sees, read from the scene's objects (the digits shown,
// the renderers on, the meshes set) in plain lines.
public static class LevelLook
{
	public static IEnumerable<string> Lines()
	{
		if (BalanceLevel._this == null) yield break;
		GUIBank bank = Object.FindObjectOfType<GUIBank>();
		// Each goods name comes from the element's index plus one cast to Goods, so element 0 is
		// named as (Goods)1, lowercased.
		yield return "goods: " + string.Join(", ", bank.listElements.Select((e, i) => ((Goods)(i + 1)).ToString().ToLower() + " " + Shown(e.number)));
		yield return Timer();
		Renderer noTime = Object.FindObjectOfType<GUILevelTimer>().renderNoTimer;
		if (noTime.enabled) yield return "no-time sign: " + noTime.name;
		yield return "level " + Shown(Object.FindObjectOfType<GUINumberLevel>().num) + ", scores " + Shown(Object.FindObjectOfType<Scores>().num);
		// Only missions whose pixel renderer is on are listed, ordered by blockID; the printed
		// number is blockID + 1, so block 0 prints as "mission 1".
		foreach (MissionBlock m in Object.FindObjectsOfType<MissionBlock>().OrderBy(b => b.blockID).Where(b => b.pixel.GetComponent<Renderer>().enabled))
			yield return "mission " + (m.blockID + 1) + ": " + m.text.sharedMesh.name + (m.endMission ? " - done" : " - left " + Shown(m.num));
		BuildingWorkCenter office = BuildingWorkCenter._this;
		Worker[] workers = Object.FindObjectsOfType<Worker>();
		// GetLevel counts from zero: GetLevel 0 reads "level 1" with one worker slot, and the free
		// count is the number of enabled worker icons.
		yield return "office: level " + (office.GetLevel + 1) + " of " + BalanceLevel._this.officeMaxLevel + ", " + Status(office)
			+ "; workers free " + office.workerIcons.Count(r => r.enabled) + " of " + (office.GetLevel + 1);
		// Lists GetLevel + 1 workers, or fewer if fewer exist, in the order FindObjectsOfType
		// returns them rather than sorted.
		for (int i = 0; i <= office.GetLevel && i < workers.Length; i++) yield return "  worker " + (i + 1) + ": " + Worker(workers[i]);
		// The office is left out by reference because it was already described above.
		foreach (Job j in Object.FindObjectsOfType<Job>().Where(j => j != office)) yield return "  " + j.name + ": " + Status(j);
		yield return Info();
		yield return Train();
		foreach (string l in Panels()) yield return l;
		foreach (string l in Help()) yield return l;
	}

	/// <summary>The number a row of digits shows (its digit copies that are on, left to right).</summary>
	public static string Shown(MGUINumberCollectionLine line)
	{
		// Keeps only cloned digit children that have their renderer on and a mesh set, sorts them
		// left to right by local x, and takes the last character of each mesh name; meshes ending
		// "1" and "2" at x 0 and 0.5 give "12".
		string s = string.Concat(line.GetComponentsInChildren<MeshFilter>()
			.Where(f => f.gameObject.name.EndsWith("(Clone)") && f.GetComponent<Renderer>().enabled && f.sharedMesh != null)
			.OrderBy(f => f.transform.localPosition.x).Select(f => f.sharedMesh.name.Last()));
		// "-" stands for a row with no digit shown.
		return s.Length > 0 ? s : "-";
	}

	static string Timer()
	{
		GUILevelTimer t = Object.FindObjectOfType<GUILevelTimer>();
		// A visible tap-to-start sign is checked before any of the timer flags.
		if (t.rClickToStart.enabled) return "timer: waiting, tap to start (ClickToStart)";
		// Rounded up, so 2.1 seconds reads "3 s".
		string left = Mathf.CeilToInt(GUILevelTimer.GetTimer()) + " s";
		if (!GUILevelTimer.ClickToStart) return "timer: not started";
		if (GUILevelTimer.GetRedZone()) return "timer: RED ZONE, " + left + " left" + (t.goTimer ? "" : " (stopped)");
		return "timer: " + left + " to the red zone" + (t.goTimer ? "" : " (stopped)");
	}

	/// <summary>
	/// A JobStatus missing from this map makes the lookup in Status throw KeyNotFoundException.
	/// </summary>
	static readonly Dictionary<JobStatus, string> Words = new Dictionary<JobStatus, string>
	{
		{ JobStatus.None, "not here" }, { JobStatus.Waiting, "ready" }, { JobStatus.WaitingOrderMultiClick, "queued (paid)" },
		{ JobStatus.WorkerMove, "worker on the way" }, { JobStatus.Worker, "worker at work" }, { JobStatus.JobEnd, "done" },
	};

	static string Status(Job j)
	{
		// Index 0 holds the status word and the checks below append details; only JobMail replaces
		// index 0.
		List<string> s = new List<string> { Words[j.Status] };
		JobRepair repair = j as JobRepair;
		if (repair != null) s.Add(repair.repair ? "broken" : "mended");
		if (j is JobCollectionRepair || j is JobRiverWall) s.Add("stages left " + j.GetStadiaOrder);
		JobFactory factory = j as JobFactory;
		if (factory != null && factory.GetInfoDescriptions == factory.infoDescriptionsProgress) s.Add("producing");
		JobBuildingBarterTrain trade = j as JobBuildingBarterTrain;
		if (trade != null && !trade.repair) s.Add(trade.stopper.IsTrain ? "train here" : "no train");
		JobSimaphore sem = j as JobSimaphore;
		if (sem != null) s.Add("light " + sem.plask.sharedMesh.name.Replace("Semaphore", "").ToLower());
		JobRailroad rail = j as JobRailroad;
		if (rail != null) s.Add(rail.badPlask.enabled ? "rails broken" : "rails mended");
		JobMail mail = j as JobMail;
		// Hidden mail overwrites only the status word and keeps any details already added.
		if (mail != null && !mail.Show) s[0] = "no mail";
		Renderer pointer = j.jobPointer == null ? null : j.jobPointer.GetComponent<Renderer>();
		// The colour is found by comparing the pointer's mesh to jobPointer.red by reference.
		if (pointer != null && pointer.enabled) s.Add("pointer " + (j.jobPointer.meshFilter.sharedMesh == j.jobPointer.red ? "red" : "green"));
		return string.Join(", ", s);
	}

	static string Worker(Worker w)
	{
		Vector3 p = w.transform.position;
		// Picks the Job whose move point is nearest; First throws if the scene has no Job. Within
		// 0.5 the worker reads "at" that job, otherwise as x/z coordinates.
		Job near = Object.FindObjectsOfType<Job>().OrderBy(j => w.GetDistanceTo(j.GetPointForMove())).First();
		string where = w.GetDistanceTo(near.GetPointForMove()) < 0.5f ? "at " + near.name : string.Format("at ({0:0.0}, {1:0.0})", p.x, p.z);
		// An idle worker returns here, before the location and timer are used.
		if (!w.IsJob && !w.IsMoving) return "free, in the office";
		// A timer belongs to the worker if it is shown and within 0.5 of them; its bar scale x of
		// 0.75 reads "75%".
		GUITimerWork timer = Object.FindObjectsOfType<GUITimerWork>().FirstOrDefault(t => t.renders[0].enabled && w.GetDistanceTo(t.transform.position) < 0.5f);
		return (w.IsJob ? "busy" : "done") + ", " + (w.IsMoving ? "walking " : "") + where
			+ (timer != null ? ", work timer " + Mathf.RoundToInt(timer.line.localScale.x * 100) + "%" : "");
	}

	static string Info()
	{
		GUIInfoSimaphore sem = Object.FindObjectOfType<GUIInfoSimaphore>();
		// The rent bar suffix is added even when no info panel is open.
		string bar = sem.lineRender.enabled ? "; rent bar " + Mathf.RoundToInt(sem.line.localScale.x * 100) + "%" : "";
		if (GUIInfo.GetOpenInfo == InfoType.None) return "info: -" + bar;
		GUIInfo info = Object.FindObjectOfType<GUIInfo>();
		// "(red)" means the background is showing listFon[1].
		List<string> s = new List<string> { "info " + GUIInfo.GetOpenInfo + (info.fonRender.enabled && info.fonMeshFilter.sharedMesh == info.listFon[1] ? " (red)" : "") };
		if (info.descriptionRender.enabled) s.Add("\"" + info.description.sharedMesh.name + "\"");
		foreach (GUIInfoElementLineIco line in Object.FindObjectsOfType<GUIInfoElementLineIco>().Where(l => l.titleRender.enabled))
			s.Add(line.titleMeshFilter.sharedMesh.name + " " + Goods(line.icons));
		if (sem.ico.icoRender.enabled) s.Add("rent " + Goods(sem.ico));
		return string.Join("; ", s) + bar;
	}

	static string Goods(params GUIElementBank[] icons)
	{
		// Only enabled icons are listed, each as its mesh name without "Icon", lowercased,
		// followed by its shown number.
		return string.Join(", ", icons.Where(i => i.icoRender.enabled).Select(i => i.icoMeshFilter.sharedMesh.name.Replace("Icon", "").ToLower() + " " + Shown(i.number)));
	}

	static string Train()
	{
		Train t = global::Train._this;
		ControllerRent rent = ControllerRent._this;
		// The rent part is added to every train line; the due percentage appears only while
		// rent.Stop() is false, so a GetRate of 0.4 reads "40% due".
		string rentLine = "; rent " + BalanceLevel._this.GetRentOnLevel() + " paid at the semaphore"
			+ (rent.Stop() ? "" : ", next train " + Mathf.RoundToInt(ControllerRent.GetRate * 100) + "% due");
		if (!t.IsMoving()) return "train: not on the line" + rentLine;
		// The speed of the Direction0 animation decides the state: below 0.05 counts as stopped.
		AnimationState run = t.trDirection.GetComponent<Animation>()["Direction0"];
		TrainStopper at = TrainStopper.GetList().FirstOrDefault(s => s.IsTrain && s.activate);
		string state = run.speed < 0.05f ? "stopped" + (at != null ? " at " + at.name : "") : "moving" + (at != null ? ", slowing at " + at.name : "");
		return string.Format("train: {0} (x {1:0.0}){2}", state, t.trDirection.position.x, rentLine);
	}

	static IEnumerable<string> Panels()
	{
		Transform gui = GameObject.FindGameObjectWithTag("CameraGUI").transform;
		// Only direct children of the GUI camera are checked, and only panels or congratulations
		// screens are reported.
		foreach (Transform p in gui)
		{
			if (p.GetComponent<MGUIPanel>() == null && p.GetComponent<GUICongratulations>() == null) continue;
			yield return "panel: " + p.name.Replace("(Clone)", "") + (TimePause.Pause ? " (game paused)" : "");
			GUICongratulations c = p.GetComponent<GUICongratulations>();
			// Scores are listed only after the continue button's collider is enabled and the
			// button is not blocked.
			if (c == null || !c.button.GetComponent<Collider>().enabled || c.button.BlockButton) continue;
			yield return "  scores: " + string.Join(", ", c.numbers.Select(n => n.name + " " + Shown(n)))
				+ (c.renderIsRecord.enabled ? "; NEW RECORD" : "") + string.Concat(c.text.Where(r => r.enabled).Select(r => "; " + r.name));
		}
	}

	static IEnumerable<string> Help()
	{
		GUICharactersGame faces = GUICharactersGame._this;
		if (faces == null) yield break;
		for (int i = 0; i < 2; i++)
		{
			string side = i == 0 ? "right" : "left";   // GUICharactersPosition: Right is 1, Left 2
			if (faces.face[i].enabled) yield return "tutorial: " + faces.faceMeshFilter[i].sharedMesh.name.Replace("Face", "") + " (" + side + ")"
				+ (faces.dialogText[i].enabled ? " says \"" + faces.dialogTextMeshFilter[i].sharedMesh.name + "\"" : "")
				+ (faces.buttons[i].enabled ? "; next: " + faces.buttons[i].name : "");
		}
		foreach (HelpArrow a in Object.FindObjectsOfType<HelpArrow>().Where(a => a.arrowTransform.GetComponent<Renderer>().enabled))
			yield return "tutorial arrow: " + a.name;
		// This extra line is added while the tutorial controller reports itself active.
		if (HelpController.IsActive()) yield return "tutorial on (skip: ButtonSkipHelp)";
	}
}
