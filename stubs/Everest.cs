// Stand-in for the game's mod loader (Celeste.Mod): only the members the mod reaches.
using System;
using Microsoft.Xna.Framework;

namespace Celeste.Mod
{
	public abstract class EverestModule
	{
		public EverestModuleSession _Session;

		public virtual Type SessionType => null;

		public abstract void Load();

		public abstract void Unload();
	}

	public class EverestModuleSession
	{
	}

	public enum LogLevel
	{
		Verbose
	}

	public static class Logger
	{
		/// <summary>
		/// This is empty, so no level is stored, whereas Everest sets the minimum level logged for
		/// the tag.
		/// </summary>
		public static void SetLogLevel(string tag, LogLevel level)
		{
		}
	}

	public static class Everest
	{
		public static class Events
		{
			public static class Level
			{
				public static Action<Session, bool> OnEnter;
				public static Action<Celeste.Level, LevelData, Vector2> OnTransitionTo;
			}
		}
	}
}

namespace Celeste.Mod.Entities
{
	public class CustomEntityAttribute(params string[] ids) : Attribute
	{
		public string[] IDs = ids;
	}
}

namespace Celeste.Mod.Helpers.LegacyMonoMod
{
	internal class Placeholder
	{
	}
}
