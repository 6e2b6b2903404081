// Stand-in for the game's engine (Monocle): only the members the mod reaches.
using System.Collections.Generic;
using System.Linq;

namespace Monocle
{
	public class Scene
	{
	}

	public class Entity
	{
		public int Depth;

		public virtual void Awake(Scene scene)
		{
		}
	}

	public class MTexture
	{
		public string AtlasPath;
	}

	public class Atlas
	{
		public Dictionary<string, MTexture> textures = new();

		public MTexture this[string id] => textures[id];

		/// <summary>
		/// This matches any key starting with the given key, sorted by key, whereas Monocle looks
		/// up the key followed by consecutive frame numbers.
		/// </summary>
		public List<MTexture> GetAtlasSubtextures(string key)
		{
			return textures.Where(t => t.Key.StartsWith(key)).OrderBy(t => t.Key).Select(t => t.Value).ToList();
		}
	}

	public class Chooser<T>(T choice)
	{
		public T Choose() => choice;
	}

	public class Sprite
	{
		public Dictionary<string, Animation> animations = new();
		public string CurrentAnimationID = "";

		public void Stop() => CurrentAnimationID = "";

		public void Play(string id)
		{
			_ = animations[id];
			CurrentAnimationID = id;
		}

		public class Animation
		{
			public float Delay;
			public MTexture[] Frames;
			public Chooser<string> Goto;
		}
	}
}
