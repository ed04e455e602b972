using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scale animations run by one hidden object: each gets an id, can be stopped, and raises
/// stopAnimationEvent(id) when it has run to its end.
/// </summary>
public class AnimMaster : MonoBehaviour
{
	public static event StopAnimMasterCoroutine stopAnimationEvent;

	private static AnimMaster instance;
	private static int lastId;
	private static Dictionary<int, Coroutine> running = new Dictionary<int, Coroutine>();

	static AnimMaster Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("AnimMaster").AddComponent<AnimMaster>();
				DontDestroyOnLoad(instance.gameObject);
				running.Clear();
			}
			return instance;
		}
	}

	public static int ScaleTo(GameObject target, Vector3 to, float seconds)
	{
		return ScaleFromTo(target, target.transform.localScale, to, seconds);
	}

	public static int ScaleFromTo(GameObject target, Vector3 from, Vector3 to, float seconds)
	{
		int id = ++lastId;
		running[id] = null;
		Coroutine routine = Instance.StartCoroutine(Instance.Scale(id, target.transform, from, to, seconds));
		if (running.ContainsKey(id))
			running[id] = routine;
		return id;
	}

	public static void StopCoroutine(int id)
	{
		Coroutine routine;
		if (instance != null && running.TryGetValue(id, out routine))
		{
			if (routine != null)
				instance.StopCoroutine(routine);
			running.Remove(id);
		}
	}

	public static bool CoroutineStillAlive(int id)
	{
		return running.ContainsKey(id);
	}

	IEnumerator Scale(int id, Transform target, Vector3 from, Vector3 to, float seconds)
	{
		float time = 0f;
		while (time < seconds && target != null)
		{
			target.localScale = Vector3.Lerp(from, to, time / seconds);
			yield return null;
			time += Time.deltaTime;
		}
		if (target != null)
			target.localScale = to;
		running.Remove(id);
		if (stopAnimationEvent != null)
			stopAnimationEvent(id);
	}
}
