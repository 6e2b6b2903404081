// Stand-in for the game (Celeste): only the members the mod reaches.
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste
{
	public class Session
	{
		public bool StartedFromBeginning;
		public Vector2? RespawnPoint;
	}

	public class Level : Scene
	{
		public Session Session = new();

		/// <summary>
		/// The original step is empty here, while the game's Level.Reload rebuilds the current
		/// room; only the hooks do anything.
		/// </summary>
		public void Reload() => (On.Celeste.Level.Reload ?? ((orig, self) => orig(self)))(self => { }, this);
	}

	public enum PlayerSpriteMode
	{
		Madeline
	}

	public class Player
	{
		public void ResetSprite(PlayerSpriteMode mode) => (On.Celeste.Player.ResetSprite ?? ((orig, self, value) => orig(self, value)))((self, value) => { }, this, mode);
	}

	public class LevelData
	{
	}

	public class EntityData
	{
	}

	public class HeartGem : Entity
	{
		public Sprite sprite = new();

		public HeartGem(EntityData data, Vector2 offset)
		{
		}
	}

	public static class GFX
	{
		public static Atlas Game = new();
	}
}

// The hook points generated from the game; the game's own part (orig) is plain.
namespace On.Celeste
{
	public static class Level
	{
		public delegate void orig_Reload(global::Celeste.Level self);
		public delegate void hook_Reload(orig_Reload orig, global::Celeste.Level self);
		public static hook_Reload Reload;
	}

	public static class Player
	{
		public delegate void orig_ResetSprite(global::Celeste.Player self, global::Celeste.PlayerSpriteMode value);
		public delegate void hook_ResetSprite(orig_ResetSprite orig, global::Celeste.Player self, global::Celeste.PlayerSpriteMode value);
		public static hook_ResetSprite ResetSprite;
	}
}
