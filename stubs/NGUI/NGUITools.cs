// Stand-in for NGUI 2.x NGUITools and NGUIDebug, written from their callers.
using System.Text;
using UnityEngine;

static public class NGUITools
{
	// No audio is played here: the call works and hands back no source.
	static public AudioSource PlaySound (AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }

	static public AudioSource PlaySound (AudioClip clip, float volume, float pitch) { return null; }

	static public void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	static public bool GetActive (GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// The first T on go or one of its parents.
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// A new child object of parent holding a sprite of that atlas and name.
	static public UISprite AddSprite (GameObject parent, UIAtlas atlas, string spriteName)
	{
		GameObject go = new GameObject("Sprite");
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	// Removes the colour codes [rrggbb] and [-].
	static public string StripSymbols (string text)
	{
		if (text == null) return null;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < text.Length; )
		{
			int n = SymbolLength(text, i);
			if (n > 0) i += n;
			else sb.Append(text[i++]);
		}
		return sb.ToString();
	}

	// Length of the colour code starting at index i, or 0 if none starts there.
	static internal int SymbolLength (string text, int i)
	{
		if (text[i] != '[') return 0;
		if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']') return 3;
		if (i + 7 >= text.Length || text[i + 7] != ']') return 0;
		for (int j = i + 1; j < i + 7; ++j)
			if (!System.Uri.IsHexDigit(text[j])) return 0;
		return 8;
	}
}

static public class NGUIDebug
{
	static public void Log (string text) { Debug.Log(text); }
}
