/*
 * Checks the module's hooks against the stubs. The constructor registers two lantern frames,
 * creates the session, loads the module and enters a level from the beginning with a respawn
 * point, and Dispose unloads the module. Each test then drives grabs, transitions and reloads, and
 * checks TestLanternGrab, ConfirmLanternGrab and the look a new JauntHeart wakes with.
 */
using System;
using System.Linq;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.JauntyJuneNorvanor;
using Microsoft.Xna.Framework;
using Monocle;
using Xunit;

// One class: the module and the animation table are static.
public class JobTests : IDisposable
{
	JauntyJuneNorvanorModule module = new();
	Level level = new();
	Player player = new();

	static JauntyJuneNorvanorModuleSession Session => JauntyJuneNorvanorModule.Session;

	public JobTests()
	{
		// AtlasPath only tags the frames "0" and "1", so the tests can read the frame order back.
		GFX.Game.textures["JauntyJuneJungle/lantern_00"] = new MTexture { AtlasPath = "0" };
		GFX.Game.textures["JauntyJuneJungle/lantern_01"] = new MTexture { AtlasPath = "1" };
		module._Session = (EverestModuleSession)Activator.CreateInstance(module.SessionType);
		module.Load();
		level.Session.StartedFromBeginning = true;
		level.Session.RespawnPoint = Vector2.One;
		Everest.Events.Level.OnEnter?.Invoke(level.Session, false);
		level.Reload();
	}

	public void Dispose() => module.Unload();

	void Grab() => player.ResetSprite((PlayerSpriteMode)444482);

	void Transition() => Everest.Events.Level.OnTransitionTo?.Invoke(level, new LevelData(), Vector2.UnitX);

	/// <summary>
	/// The depth is asserted on every call, so it holds for both looks.
	/// </summary>
	bool WakesWithLanternLook()
	{
		JauntHeart heart = new(new EntityData(), Vector2.Zero);
		heart.Awake(level);
		Assert.Equal(-21000, heart.Depth);
		return heart.sprite.animations == JauntHeart.customAnimations && heart.sprite.CurrentAnimationID == "idle";
	}

	[Fact]
	public void UnloadTakesAllFourAway()
	{
		module.Unload();
		// Clearing the table after Unload shows that OnEnter no longer rebuilds it; the later
		// steps show the sprite, transition and reload hooks are gone too.
		JauntHeart.customAnimations = null;
		Everest.Events.Level.OnEnter?.Invoke(level.Session, false);
		Assert.Null(JauntHeart.customAnimations);
		Grab();
		Assert.False(Session.TestLanternGrab);
		// The flag is set by hand with the respawn point moved, a state that would otherwise
		// confirm the grab.
		Session.TestLanternGrab = true;
		level.Session.RespawnPoint = Vector2.Zero;
		Transition();
		level.Reload();
		Assert.True(Session.TestLanternGrab && !Session.ConfirmLanternGrab);
	}

	[Fact]
	public void EnterBuildsLanternAnimationsOnce()
	{
		var animations = JauntHeart.customAnimations;
		// A second enter keeps the same table, even with the flag true.
		Everest.Events.Level.OnEnter?.Invoke(level.Session, true);
		Assert.Same(animations, JauntHeart.customAnimations);
		Sprite.Animation idle = animations["idle"], spin = animations["spin"];
		Assert.Equal((0.1f, "0", "spin"), (idle.Delay, idle.Frames.Single().AtlasPath, idle.Goto.Choose()));
		Assert.Equal((0.15f, "01010101", "spin"), (spin.Delay, string.Concat(spin.Frames.Select(f => f.AtlasPath)), spin.Goto.Choose()));
		Assert.Same(spin, animations["fastspin"]);
	}

	[Fact]
	public void BlackGemKeepsLanternLookUntilGrabConfirmed()
	{
		Assert.True(WakesWithLanternLook());
		// Either a level not started from the beginning or a confirmed grab gives the normal look.
		level.Session.StartedFromBeginning = false;
		Assert.False(WakesWithLanternLook());
		level.Session.StartedFromBeginning = true;
		Session.ConfirmLanternGrab = true;
		Assert.False(WakesWithLanternLook());
	}

	[Fact]
	public void NoBackpackSpriteModesMarkLanternGrab()
	{
		player.ResetSprite(PlayerSpriteMode.Madeline);
		Assert.False(Session.TestLanternGrab);
		player.ResetSprite((PlayerSpriteMode)444483);
		Assert.True(Session.TestLanternGrab);
	}

	[Fact]
	public void TransitionConfirmsGrabAtAMovedRespawnTarget()
	{
		level.Session.RespawnPoint = Vector2.Zero;
		Transition();
		Grab();
		// After a grab, a null respawn point and the point the constructor's Reload saw (One)
		// leave the grab unconfirmed; only a different point (Zero) confirms it.
		level.Session.RespawnPoint = null;
		Transition();
		level.Session.RespawnPoint = Vector2.One;
		Transition();
		Assert.False(Session.ConfirmLanternGrab);
		level.Session.RespawnPoint = Vector2.Zero;
		Transition();
		Assert.True(Session.ConfirmLanternGrab);
	}

	[Fact]
	public void ReloadConfirmsGrabThenResets()
	{
		Assert.False(Session.ConfirmLanternGrab);
		Grab();
		// A Reload at an unchanged respawn point clears the pending grab without confirming it; a
		// Reload at a new point confirms the grab and clears it.
		level.Reload();
		Assert.False(Session.ConfirmLanternGrab || Session.TestLanternGrab);
		Grab();
		level.Session.RespawnPoint = Vector2.UnitY;
		level.Reload();
		Assert.True(Session.ConfirmLanternGrab && !Session.TestLanternGrab);
	}
}
