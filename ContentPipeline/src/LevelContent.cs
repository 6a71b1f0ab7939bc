/*
 * Builds ".level" files the same way: the importer reads a LevelSource with ReadBinary, the
 * pass-through processor leaves it unchanged, and the writer emits the object list for the game's
 * LevelReader.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using ContentLibrary;

namespace ContentPipeline
{
    /// <summary>
    /// Reads a level source written by LevelSource.WriteBinary.
    /// </summary>
    [ContentImporter(".level", DisplayName = "Level Importer", DefaultProcessor = "PassThroughProcessor")]
    public class LevelImporter : ContentImporter<LevelSource>
    {
        public override LevelSource Import(string filename, ContentImporterContext context)
        {
            LevelSource level_source = new LevelSource();
            level_source.ReadBinary(filename);
            return level_source;
        }
    }

    /// <summary>
    /// Writes what the game's LevelReader reads: the count, then per object its type, location,
    /// association and direction.
    /// </summary>
    [ContentTypeWriter]
    public class LevelWriter : ContentTypeWriter<LevelSource>
    {
        protected override void Write(ContentWriter output, LevelSource value)
        {
            // The object count comes first so the reader knows how many four-field records follow.
            output.Write(value.GameObjectSources.Count);
            foreach (GameObjectSource game_object_source in value.GameObjectSources)
            {
                output.Write(game_object_source.Type);
                // Location is a Box2DX Vec2; it is copied into an XNA Vector2 so that it is
                // written as two floats.
                output.Write(new Vector2(game_object_source.Location.X, game_object_source.Location.Y));
                output.Write(game_object_source.Association);
                output.Write(game_object_source.Direction);
            }
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // This is the assembly-qualified name of the runtime reader, and it must match the
            // game's type and assembly names.
            return "MindBender.LevelReader, MindBender";
        }
    }
}
