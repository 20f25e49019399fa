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
		GameObject gameObject = new GameObject(name);
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		gameObject.transform.position = new Vector3(x, y, z);
		gameObject.transform.localScale = new Vector3(sx, 1, sz);
		return gameObject;
	}
	public static T Add<T>(GameObject gameObject) where T : Component { return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>(); }

	// A drawn picture that takes no taps (renderer, no collider).
	public static GameObject Picture(string name, GameObject parent, float x, float y, float z, float sx = 1, float sz = 1)
	{
		GameObject picture = Obj(name, parent, x, y, z, sx, sz);
		Add<MeshRenderer>(picture).material.mainTexture = Tex(name);
		return picture;
	}
	// A drawn, tappable 3D object (renderer and box collider); y is its height toward the camera.
	public static GameObject Sprite(string name, GameObject parent, float x, float y, float z, float sx = 1, float sz = 1)
	{
		GameObject sprite = Picture(name, parent, x, y, z, sx, sz);
		Add<BoxCollider>(sprite);
		return sprite;
	}
	// A tappable 3D button with press feedback and the button sound.
	public static GameObject Button(string name, GameObject parent, float x, float y, float z, float sx = 3, float sz = 2)
	{
		GameObject button = Sprite(name, parent, x, y, z, sx, sz);
		Add<ThreeDUIButton>(button);
		return button;
	}
	public static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "")
	{
		GameObject gameObject = Obj(name, parent, x, y, z);
		Add<MeshRenderer>(gameObject);
		TextMesh textMesh = Add<TextMesh>(gameObject);
		textMesh.text = text;
		return textMesh;
	}
	// A screen-space GUI element at a viewport position; z orders it (labels above buttons).
	static GameObject GuiObj(string name, GameObject parent, float vx, float vy, float z)
	{
		GameObject gameObject = Obj(name, parent, vx, vy, z);
		gameObject.transform.localScale = Vector3.zero;
		return gameObject;
	}
	// A screen-space GUI button: viewport position, size in pixels, centred.
	public static GUITexture GuiButton(string name, GameObject parent, float vx, float vy, float width = 80, float height = 60)
	{
		GUITexture button = Add<GUITexture>(GuiObj(name, parent, vx, vy, 1));
		button.texture = Tex(name);
		button.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return button;
	}
	public static GUIText GuiLabel(string name, GameObject parent, float vx, float vy, string text = "")
	{
		GUIText label = Add<GUIText>(GuiObj(name, parent, vx, vy, 2));
		label.text = text;
		return label;
	}
	// The main camera: orthographic, looking down from height y at x, z.
	public static Camera MainCamera(float x, float y, float z, float size)
	{
		GameObject gameObject = Obj("Main Camera", null, x, y, z);
		gameObject.tag = "MainCamera";
		Camera camera = Add<Camera>(gameObject);
		camera.orthographicSize = size;
		Add<AudioListener>(gameObject);
		return camera;
	}

	static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	public static Texture2D Tex(string name)
	{
		Texture2D texture;
		if (!textures.TryGetValue(name, out texture) || !texture)
		{
			texture = new Texture2D { name = name };
			textures[name] = texture;
		}
		return texture;
	}
	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }
	public static Texture2D[] Texs(params string[] names) { return Array.ConvertAll(names, Tex); }

	// Missing art: a blank texture, sound or material named after its path.
	public static Object Placeholder(string path, Type type)
	{
		if (type == typeof(AudioClip) || path.StartsWith("SFX/"))
			return Clip(path);
		if (type == typeof(Material))
			return new Material { name = path };
		if (type == typeof(TextAsset))
			return null;
		return Tex(path);
	}
}
