// The start: the mod loader's and the game's part, on the stand-in of stubs/.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Entities;
using Celeste.Mod.JauntyJuneNorvanor;
using Microsoft.Xna.Framework;
using Monocle;

// Each PNG under the gameplay atlas folder becomes a texture keyed by its path relative to that
// folder, without the extension, which is the form sprite lookups use.
string root = "Graphics/Atlases/Gameplay";
foreach (string file in Directory.GetFiles(root, "*.png", SearchOption.AllDirectories))
{
	string path = Path.ChangeExtension(Path.GetRelativePath(root, file), null);
	GFX.Game.textures[path] = new MTexture { AtlasPath = path };
}
JauntyJuneNorvanorModule module = new();
// The session is built from the module's SessionType and set before Load, because the hooks read
// and write it through JauntyJuneNorvanorModule.Session.
module._Session = (EverestModuleSession)Activator.CreateInstance(module.SessionType);
module.Load();
Level level = new();
level.Session.StartedFromBeginning = true;
level.Session.RespawnPoint = Vector2.One;
// Entering a level that was started from the beginning builds the lantern animations, so the first
// Place prints the lantern look.
Everest.Events.Level.OnEnter?.Invoke(level.Session, false);
level.Reload();
Type gem = module.GetType().Assembly.GetTypes().First(t => t.GetCustomAttribute<CustomEntityAttribute>()?.IDs.Contains("JauntyJuneNorvanor/blackGem") == true);
void Place()
{
	HeartGem heart = (HeartGem)Activator.CreateInstance(gem, new EntityData(), Vector2.Zero);
	heart.Awake(level);
	Console.WriteLine(heart.sprite.animations == JauntHeart.customAnimations ? $"lantern look: {heart.sprite.CurrentAnimationID} of {string.Join(" ", heart.sprite.animations.Keys)}" : "normal look");
}
Place();
new Player().ResetSprite((PlayerSpriteMode)444482);
level.Session.RespawnPoint = Vector2.Zero;
// A pending grab followed by a Reload at a different respawn point confirms the grab, so the
// second Place prints the normal look.
level.Reload();
Console.WriteLine($"ConfirmLanternGrab {JauntyJuneNorvanorModule.Session.ConfirmLanternGrab}");
Place();
module.Unload();
