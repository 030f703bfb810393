// The effects' parts that only the scene holds (no script of the game makes or sets them): the cave passages' walls
// and lamps, a waving surface, the sprite-atlas tables and the tips' finger and
// arrow; and what `look` tells of sound and effects: the last clip played once, each effect in motion with its figures.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// A waving surface, the sprite-atlas tables, and the hints in the tip panels: a finger showing the four slides
	// (each with its arrow and text) in the first, an arrow at the shoot button in the second
	static void SceneEffects(LoopHandler loop, HowToPlayManager howTo)
	{
		GameObject surface = Make("Surface", null, 0, -1, 50);
		SinusCurveModifier wave = surface.AddComponent<SinusCurveModifier>();
		wave.meshFilter = surface.AddComponent<MeshFilter>();
		wave.meshFilter.mesh.vertices = new[] { new Vector3(-8, 0, 0), new Vector3(8, 0, 0), new Vector3(-8, 8, 0), new Vector3(8, 8, 0) };
		surface.AddComponent<MeshRenderer>();
		Make("SpriteInfo", null).AddComponent<SpriteInfo>();

		Transform panel = howTo.howToTransformList[0];
		FingerHandler finger = Element("finger", panel, true).gameObject.AddComponent<FingerHandler>();
		finger.leftArrowRenderer = Element("fingerArrowLeft", panel, true);
		finger.rightArrowRenderer = Element("fingerArrowRight", panel, true);
		finger.upArrowRenderer = Element("fingerArrowUp", panel, true);
		finger.downArrowRenderer = Element("fingerArrowDown", panel, true);
		finger.leftTextRenderer = Element("fingerTextLeft", panel, true);
		finger.rightTextRenderer = Element("fingerTextRight", panel, true);
		finger.upTextRenderer = Element("fingerTextUp", panel, true);
		finger.downTextRenderer = Element("fingerTextDown", panel, true);
		ArrowHandler arrow = Element("arrow", howTo.howToTransformList[1], true).gameObject.AddComponent<ArrowHandler>();
		arrow.pointingTransform = loop.buttonActionShootRenderer.transform;
		arrow.speed = 0.1f;
		arrow.delta = 0.02f;
	}

	// A passage's wall that the runner runs through, which fades
	static void Wall(GameObject block, float z)
	{
		GameObject wall = Part("FakeWall", block.transform, new Vector3(0, 0, z));
		Shape(wall, new Vector3(-8, 0, 0), new Vector3(8, 8, 0));
		Box<BoxCollider>(wall, new Vector3(16, 8, 1), new Vector3(0, 4, 0));
		wall.AddComponent<ObjectHandler>().objectType = ObjectHandler.FAKE_WALL;
	}

	// The canyon side's passages: a flashing lamp on each side of the wall (lights that the block switches on as it is laid)
	static Transform Lamps(Transform block, float z)
	{
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject lamp = Part("Lamp", block, new Vector3(6 * side, 5, z), 0, StageHandler.LIGHT_FX);
			lamp.AddComponent<MeshRenderer>();
			lamp.AddComponent<ObjectHandler>().objectType = ObjectHandler.FLASHING_LIGHT;
		}
		return block;
	}
}

public static class Effects
{
	static string F(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
	static string Scale(Transform t) => "scale " + F(t.localScale.x);
	static string Alpha(Color c) => "alpha " + F(c.a);

	// "sound:" the last clip each source played once since the last look; "effects:" the effects in motion
	public static string Look()
	{
		var sounds = new List<string>();
		var effects = new List<string>();
		foreach (GameObject go in Host.SceneObjects)
		{
			if (!go.activeInHierarchy) continue;
			if (go.GetComponent<AudioSource>() is AudioSource a && a.lastOneShot != null) { sounds.Add(a.lastOneShot.name); a.lastOneShot = null; }
			string figure = Figure(go);
			if (figure != null) effects.Add(go.name.Replace("(Clone)", "") + " " + figure);
		}
		return "sound: " + (sounds.Count > 0 ? string.Join(" ", sounds) : "none") + "\n" + "effects: " + string.Join(", ", effects) + "\n";
	}

	static string Figure(GameObject go)
	{
		Renderer r = go.GetComponent<Renderer>();
		if (go.GetComponent<ButtonStandardHandler>() is ButtonStandardHandler button && button.state != ButtonStandardHandler.RELEASED)
			return string.Format("colour {0} {1} {2}", F(r.material.color.r), F(r.material.color.g), F(r.material.color.b));
		if (go.GetComponent<BounceEffect>() is BounceEffect bounce && bounce.enabled || go.GetComponent<LogoEffectHandler>() is LogoEffectHandler logo && logo.enabled)
			return Scale(go.transform);
		if (go.GetComponent<SimpleTextHandler>() is SimpleTextHandler text && text.state != SimpleTextHandler.NONE && text.state != SimpleTextHandler.DONE
			&& (go.transform.localScale.x != 1 || r.material.color.a != 1))
			return Scale(go.transform) + " " + Alpha(r.material.color);
		if (go.GetComponent<ScoreOnScreenHandler>() is ScoreOnScreenHandler score && score.state != ScoreOnScreenHandler.NONE)
			return Scale(go.transform) + " " + Alpha(r.material.color) + " y " + F(go.transform.localPosition.y);
		if (go.GetComponent<Simple2TextHandler>() is Simple2TextHandler two && two.state != Simple2TextHandler.NONE && two.state != Simple2TextHandler.DONE)
			return string.Join(" ", new[] { two.textMsg01, two.textMsg02 }.Select(t => t.name + " " + Scale(t.transform) + " " + Alpha(t.renderer.material.color)));
		if (go.GetComponent<ScreenTransition>() is ScreenTransition screen && screen.state != ScreenTransition.NONE)
			return "x " + F(screen.screenTransform.position.x - Camera.main.transform.position.x);
		if (go.GetComponent<TorchExplosionHandler>() != null || go.GetComponent<ExplosionFXHandler>() != null)
			return Scale(go.transform) + " " + Alpha(r.material.GetColor("_TintColor"));
		if (go.GetComponent<ObjectHandler>() is ObjectHandler o)
		{
			if (o.objectType == ObjectHandler.DOOR_ENTER || o.objectType == ObjectHandler.DOOR_EXIT)
				return Mathf.Abs(o.doorLeftTransform.position.x) < 0.005f ? null : "left " + F(o.doorLeftTransform.position.x) + " right " + F(o.doorRightTransform.position.x);
			if (o.objectType == ObjectHandler.FLASHING_LIGHT) return go.transform.parent.renderer.isVisible ? (r.enabled ? "on" : "off") : null;
			if (o.objectType == ObjectHandler.FAKE_WALL)
				return r.isVisible ? string.Format("colour {0} {1} {2} ", F(r.material.color.r), F(r.material.color.g), F(r.material.color.b)) + Alpha(r.material.color) : null;
		}
		if (go.GetComponent<SinusCurveModifier>() is SinusCurveModifier wave) return "z " + string.Join(" ", wave.meshFilter.mesh.vertices.Select(v => F(v.z)));
		if (go.GetComponent<FingerHandler>() != null || go.GetComponent<ArrowHandler>() != null)
			return "at " + F(go.transform.localPosition.x) + " " + F(go.transform.localPosition.y);
		if (go.GetComponent<SpriteInfo>() != null)
			return typeof(SpriteInfo).GetFields(BindingFlags.Public | BindingFlags.Static).Count(f => f.GetValue(null) is Vector2[]) + " frame tables";
		return null;
	}
}
