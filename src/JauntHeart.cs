/*
 * A heart gem that, when its session started from the beginning and the lantern grab is not yet
 * confirmed, swaps its sprite to the lantern animations the module builds on level entry.
 */
using Celeste;
using Celeste.Mod.Entities;
using Microsoft.Xna.Framework;
using Monocle;
using System.Collections.Generic;

namespace Celeste.Mod.JauntyJuneNorvanor
{
	[CustomEntity("JauntyJuneNorvanor/blackGem")]
	public class JauntHeart : HeartGem
	{
		public static Dictionary<string, Monocle.Sprite.Animation> customAnimations;
		public JauntHeart(EntityData data, Vector2 offset) : base (data, offset)
		{
			Depth = -21000;
		}

		public override void Awake(Scene scene)
		{
			base.Awake(scene);
			Level level = scene as Level;
			if (level != null && level.Session.StartedFromBeginning && !JauntyJuneNorvanorModule.Session.ConfirmLanternGrab)
			{
				sprite.Stop();
				
				// Assigns the shared dictionary itself, so every instance uses the same
				// animations.
				sprite.animations = customAnimations;
				sprite.Play("idle");
			}
		}
	}
}
