// Stand-in for the iTween plug-in: MoveTo and FadeTo tweens over scaled time.
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	float duration, elapsed;
	Vector3 fromPosition, toPosition;
	readonly List<KeyValuePair<Renderer, float>> fades = new List<KeyValuePair<Renderer, float>>();
	float toAlpha;

	static iTween Begin(GameObject target, string kind, float time)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween old && old.kind == kind) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = time;
		return tween;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = Begin(target, "move", time);
		tween.fromPosition = target.transform.position;
		tween.toPosition = position;
		if (time <= 0) tween.Apply(1);
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = Begin(target, "fade", time);
		tween.toAlpha = alpha;
		Collect(target.transform, tween.fades);
		if (time <= 0) tween.Apply(1);
	}

	static void Collect(Transform t, List<KeyValuePair<Renderer, float>> list)
	{
		Renderer r = t.GetComponent<Renderer>();
		if (r != null) list.Add(new KeyValuePair<Renderer, float>(r, r.material.color.a));
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
	}

	void Apply(float t)
	{
		// Moves in a straight line at a constant rate, unlike iTween, whose default ease type is
		// easeOutExpo.
		if (kind == "move") transform.position = fromPosition + (toPosition - fromPosition) * t;
		else
			foreach (KeyValuePair<Renderer, float> f in fades)
			{
				Color c = f.Key.material.color;
				c.a = f.Value + (toAlpha - f.Value) * t;
				f.Key.material.color = c;
			}
		if (t >= 1) Destroy(this);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Apply(duration <= 0 ? 1 : Mathf.Min(1, elapsed / duration));
	}
}
