/*
 * Extends BinaryWriter and BinaryReader with paired methods for the game's content types, so each
 * Write overload has a Read method that takes the same fields in the same order. Composite records
 * are built from primitives: a Vec2 is two floats, and the circle, polygon and game object records
 * reuse the Vec2 method and the base int and float methods. The Source interface names the read
 * and write pair that the instruction classes implement.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Box2DX.Common;
using Box2DX.Collision;

namespace ContentLibrary
{
    public class GameDataWriter : BinaryWriter
    {
        /// <summary>
        /// Create truncates an existing file, so no old trailing bytes are left after the new data.
        /// </summary>
        public GameDataWriter(string file_path) : base(new FileStream(file_path, FileMode.Create))
        {
        }

        /// <summary>
        /// Packs R into the top byte and A into the lowest. For example, R 255, G 128, B 0, A 255
        /// gives 0xFF8000FF. Adding works like OR here because the shifted bytes do not overlap.
        /// </summary>
        public void Write(Color color)
        {
            uint pixel_data = (((uint)color.R) << 24) +
                            (((uint)color.G) << 16) +
                            (((uint)color.B) << 8) +
                            (color.A);
            Write(pixel_data);
        }

        /// <summary>
        /// A circle record is 24 bytes: the position (8 bytes), then radius, density, friction and
        /// restitution.
        /// </summary>
        public void Write(CircleDef circle_def)
        {
            Write(circle_def.LocalPosition);
            Write(circle_def.Radius);
            Write(circle_def.Density);
            Write(circle_def.Friction);
            Write(circle_def.Restitution);
        }

        /// <summary>
        /// Writes only the vertex count, the vertices, density, friction and restitution; other
        /// PolygonDef settings such as IsSensor are not written.
        /// </summary>
        public void Write(PolygonDef polygon_def)
        {
            Write(polygon_def.VertexCount);
            for (int i = 0; i < polygon_def.VertexCount; i++)
            {
                Write(polygon_def.Vertices[i]);
            }
            Write(polygon_def.Density);
            Write(polygon_def.Friction);
            Write(polygon_def.Restitution);
        }

        public void Write(Vec2 vector)
        {
            Write(vector.X);
            Write(vector.Y);
        }
        public void Write(GameObjectSource game_object_source)
        {
            Write(game_object_source.Type);
            Write(game_object_source.Location);
            Write(game_object_source.Association);
            Write(game_object_source.Direction);
        }
    }

    public class GameDataReader : BinaryReader
    {
        /// <summary>
        /// FileMode.Open requires the file to exist, so a missing path throws.
        /// </summary>
        public GameDataReader(string file_path)
            : base(new FileStream(file_path, FileMode.Open))
        {
        }

        /// <summary>
        /// Reverses GameDataWriter.Write(Color) by masking each byte back out of the packed value.
        /// </summary>
        public Color ReadColor()
        {
            uint pixel_data = ReadUInt32();
            uint r = (pixel_data & 0xff000000) >> 24;
            uint g = (pixel_data & 0x00ff0000) >> 16;
            uint b = (pixel_data & 0x0000ff00) >> 8;
            uint a = (pixel_data & 0x000000ff);

            return new Color((byte)r, (byte)g, (byte)b, (byte)a);
        }

        public CircleDef ReadCircleDef()
        {
            CircleDef circle_def = new CircleDef();
            circle_def.LocalPosition = this.ReadVec2();
            circle_def.Radius = this.ReadSingle();
            circle_def.Density = this.ReadSingle();
            circle_def.Friction = this.ReadSingle();
            circle_def.Restitution = this.ReadSingle();
            return circle_def;
        }
        public PolygonDef ReadPolygonDef()
        {
            PolygonDef polygon_def = new PolygonDef();
            // VertexCount is set first so that the loop knows how many vertices to read. A count
            // larger than the Vertices array makes the loop throw.
            polygon_def.VertexCount = this.ReadInt32();
            for (int i = 0; i < polygon_def.VertexCount; i++)
            {
                polygon_def.Vertices[i] = this.ReadVec2();
            }
            polygon_def.Density = this.ReadSingle();
            polygon_def.Friction = this.ReadSingle();
            polygon_def.Restitution = this.ReadSingle();
            return polygon_def;
        }

        public Vec2 ReadVec2()
        {
            // Object initializers run in written order, so X is read before Y, matching
            // Write(Vec2).
            return new Vec2
            {
                X = this.ReadSingle(),
                Y = this.ReadSingle()
            };
        }
        public GameObjectSource ReadGameObjectSource()
        {
            int type = this.ReadInt32();
            Vec2 location = this.ReadVec2();
            int association = this.ReadInt32();
            int direction = this.ReadInt32();
            return new GameObjectSource(type, location, association, direction);
        }

    }

    public interface Source
    {
        void ReadBinary(string file_path);
        void WriteBinary(string file_path);
    }

}
