// The host's creation helpers: plain objects for the scenes the game loads (Unity scenes are not
// written; just the objects the scripts look up, tag or hold), missing art as blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	// An object at a world position under parent (or at the root), with a scale.
	public static GameObject Obj(string name, GameObject parent, float x, float y, float z, float sx = 1, float sz = 1)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(sx, 1, sz);
		return go;
	}
	public static T Add<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	// A drawn picture that takes no taps (renderer, no collider).
	public static GameObject Picture(string name, GameObject parent, float x, float y, float z, float sx = 1, float sz = 1)
	{
		GameObject go = Obj(name, parent, x, y, z, sx, sz);
		Add<MeshRenderer>(go).material.mainTexture = Tex(name);
		return go;
	}
	// A drawn, tappable 3D object (renderer and box collider); y is its height toward the camera.
	public static GameObject Sprite(string name, GameObject parent, float x, float y, float z, float sx = 1, float sz = 1)
	{
		GameObject go = Picture(name, parent, x, y, z, sx, sz);
		Add<BoxCollider>(go);
		return go;
	}
	// A tappable 3D button with press feedback and the button sound.
	public static GameObject Button(string name, GameObject parent, float x, float y, float z, float sx = 3, float sz = 2)
	{
		GameObject go = Sprite(name, parent, x, y, z, sx, sz);
		Add<ThreeDUIButton>(go);
		return go;
	}
	public static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "")
	{
		GameObject go = Obj(name, parent, x, y, z);
		Add<MeshRenderer>(go);
		TextMesh t = Add<TextMesh>(go);
		t.text = text;
		return t;
	}
	// A screen-space GUI element at a viewport position; z orders it (labels above buttons).
	static GameObject GuiObj(string name, GameObject parent, float vx, float vy, float z)
	{
		GameObject go = Obj(name, parent, vx, vy, z);
		go.transform.localScale = Vector3.zero;
		return go;
	}
	// A screen-space GUI button: viewport position, size in pixels, centred.
	public static GUITexture GuiButton(string name, GameObject parent, float vx, float vy, float w = 80, float h = 60)
	{
		GUITexture g = Add<GUITexture>(GuiObj(name, parent, vx, vy, 1));
		g.texture = Tex(name);
		g.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return g;
	}
	public static GUIText GuiLabel(string name, GameObject parent, float vx, float vy, string text = "")
	{
		GUIText g = Add<GUIText>(GuiObj(name, parent, vx, vy, 2));
		g.text = text;
		return g;
	}
	// The main camera: orthographic, looking down from height y at x, z.
	public static Camera MainCamera(float x, float y, float z, float size)
	{
		GameObject go = Obj("Main Camera", null, x, y, z);
		go.tag = "MainCamera";
		Camera cam = Add<Camera>(go);
		cam.orthographicSize = size;
		Add<AudioListener>(go);
		return cam;
	}

	static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	public static Texture2D Tex(string name)
	{
		Texture2D t;
		if (!textures.TryGetValue(name, out t) || !t) textures[name] = t = new Texture2D { name = name };
		return t;
	}
	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }
	public static Texture2D[] Texs(params string[] names) { return Array.ConvertAll(names, Tex); }

	// Missing art: a blank texture, sound or material named after its path.
	public static Object Placeholder(string path, Type type)
	{
		if (type == typeof(AudioClip) || path.StartsWith("SFX/")) return Clip(path);
		if (type == typeof(Material)) return new Material { name = path };
		if (type == typeof(TextAsset)) return null;
		return Tex(path);
	}
}
