/*
 * Hooks level reloads, player sprite resets and room transitions to detect a lantern grab, and
 * builds the lantern animations that JauntHeart uses. A reset into either no-backpack sprite mode
 * sets TestLanternGrab. A later reload or transition whose respawn target differs from the one
 * recorded at the last reload then sets ConfirmLanternGrab. The flags live in the module session
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Entities;
using Celeste.Mod.Helpers.LegacyMonoMod;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste.Mod.JauntyJuneNorvanor
{
	public class JauntyJuneNorvanorModule : EverestModule
	{
		/// <summary>
		/// Custom sprite mode values; a reset into either one sets TestLanternGrab.
		/// </summary>
		private const PlayerSpriteMode NoBackpackSpriteMode = (PlayerSpriteMode)444482;
		private const PlayerSpriteMode NoBackpackDreamDashSpriteMode = (PlayerSpriteMode)444483;

		public static JauntyJuneNorvanorModule Instance { get; private set; }
		public JauntyJuneNorvanorModule()
		{
			Instance = this;
			Logger.SetLogLevel("JauntyJuneNorvanorModule", LogLevel.Verbose);
		}

		public override Type SessionType => typeof(JauntyJuneNorvanorModuleSession);
		public static JauntyJuneNorvanorModuleSession Session => (JauntyJuneNorvanorModuleSession)Instance._Session;

		public override void Load()
		{
			On.Celeste.Level.Reload += onReload;

			On.Celeste.Player.ResetSprite += onResetSprite;


			Everest.Events.Level.OnEnter += Level_OnEnter;

			Everest.Events.Level.OnTransitionTo += Level_OnTransitionTo;

		}

		public override void Unload()
		{
			On.Celeste.Level.Reload -= onReload;

			On.Celeste.Player.ResetSprite -= onResetSprite;

			Everest.Events.Level.OnEnter -= Level_OnEnter;
			Everest.Events.Level.OnTransitionTo -= Level_OnTransitionTo;

		}

		private static void Level_OnEnter(Session session, bool fromSaveData)
		{
			// Built only on the first level entry, because later entries see a non-null dictionary
			// and skip this block.
			if (JauntHeart.customAnimations == null)
			{
				List<MTexture> spinFrames = GFX.Game.GetAtlasSubtextures("JauntyJuneJungle/lantern_");


				// Two doublings repeat the frames four times in one spin loop, so 8 frames become
				// 32.
				spinFrames.AddRange(spinFrames);
				spinFrames.AddRange(spinFrames);

				JauntHeart.customAnimations = new Dictionary<string, Monocle.Sprite.Animation>()
				{
					["idle"] = new()
					{
						Delay = 0.1f,
						Frames = new MTexture[1] { GFX.Game["JauntyJuneJungle/lantern_00"] },
						Goto = new Monocle.Chooser<string>("spin"),
					},
					["spin"] = new ()
					{
						Delay = 0.15f,
						Frames = spinFrames.ToArray(),
						Goto = new Monocle.Chooser<string>("spin")
					}
				};

				// fastspin refers to the same Animation object as spin, so both play identically.
				JauntHeart.customAnimations.Add("fastspin", JauntHeart.customAnimations["spin"]);			//We do a little duplication
			}
		}

		private void Level_OnTransitionTo(Level self, LevelData next, Vector2 direction)
		{
			// Same test as onReload, so leaving a room after the grab also confirms it.
			if (self.Session.RespawnPoint != null && self.Session.RespawnPoint.Value != Session.prevSpawnTarget && Session.TestLanternGrab == true)   //RespawnPoint is incorrectly labeled. It's really the respawn target.
			{
				Session.ConfirmLanternGrab = true;
			}

		}
		private static void onReload(On.Celeste.Level.orig_Reload orig, Level self)
		{
			// Runs before orig, so it compares against the target saved by the previous reload.
			if (self.Session.RespawnPoint != null && self.Session.RespawnPoint.Value != Session.prevSpawnTarget && Session.TestLanternGrab == true)   //RespawnPoint is incorrectly labeled. It's really the respawn target.
			{
				Session.ConfirmLanternGrab = true;
			}
			orig.Invoke(self);

			Session.TestLanternGrab = false;

			// Recorded after the reload so the next reload or transition can detect a changed
			// respawn target.
			Session.prevSpawnTarget = self.Session.RespawnPoint.Value;
		}

		private static void onResetSprite(On.Celeste.Player.orig_ResetSprite orig, Player self, PlayerSpriteMode value)
		{

			if (value == NoBackpackSpriteMode || value == NoBackpackDreamDashSpriteMode)
			{
				Session.TestLanternGrab = true;
			}

			orig.Invoke(self, value);
		}
	}

	public class JauntyJuneNorvanorModuleSession : EverestModuleSession
	{
		public bool TestLanternGrab { get; set; } = false;
		public bool ConfirmLanternGrab { get; set; } = false;

		public Vector2 prevSpawnTarget { get; set; } = new Vector2();

	}
}
