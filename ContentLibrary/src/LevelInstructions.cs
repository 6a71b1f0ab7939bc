/*
 * Describes a level as an ordered list of placed game objects and stores it in a binary file. Each
 * GameObjectSource is a read-only record of an integer type, a position and two further integers.
 * LevelSource collects these records and, through GameDataWriter and GameDataReader, writes a
 * count followed by one record per object. ReadBinary then reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using Box2DX.Common;

namespace ContentLibrary
{
    public class GameObjectSource
    {
        private int type;
        private Vec2 location;
        private int association;
        private int direction;

        /// <summary>
        /// Association and direction default to 0 when not given, and no field can change after
        /// construction.
        /// </summary>
        public GameObjectSource(int type, Vec2 location)
        {
            this.type = type;
            this.location = location;
            this.association = 0;
            this.direction = 0;
        }

        public GameObjectSource(int type, Vec2 location, int association)
        {
            this.type = type;
            this.location = location;
            this.association = association;
            this.direction = 0;
        }

        public GameObjectSource(int type, Vec2 location, int association, int direction)
        {
            this.type = type;
            this.location = location;
            this.association = association;
            this.direction = direction;
        }

        public int Type
        {
            get
            {
                return type;
            }
        }

        public Vec2 Location
        {
            get
            {
                return location;
            }
        }
        public int Association
        {
            get
            {
                return association;
            }
        }
        public int Direction
        {
            get
            {
                return direction;
            }
        }
    }

    public class LevelSource
    {
        private List<GameObjectSource> game_object_sources;

        public LevelSource()
        {
            game_object_sources = new List<GameObjectSource>();
        }

        public void Add(GameObjectSource game_object_source)
        {
            game_object_sources.Add(game_object_source);
        }

        #region Binary Manipulations

        /// <summary>
        /// Appends to the existing list instead of clearing it, so each call adds the file's
        /// objects to whatever is already held.
        /// </summary>
        public void ReadBinary(string file_path)
        {
            GameDataReader reader = new GameDataReader(file_path);
            try
            {
                // Each record is 20 bytes: type, the X and Y floats, association, then direction.
                // A file with 3 objects is therefore 4 + 3 × 20 = 64 bytes.
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    Add(reader.ReadGameObjectSource());
                }
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Writes the count first so that ReadBinary knows how many records follow.
        /// </summary>
        public void WriteBinary(string file_path)
        {
            GameDataWriter writer = new GameDataWriter(file_path);
            int game_objects_size = game_object_sources.Count;
            writer.Write(game_object_sources.Count);
            for (int i = 0; i < game_objects_size; i++)
            {
                writer.Write(game_object_sources[i]);
            }

            writer.Close();
        }
        #endregion

        #region Accessors

        /// <summary>
        /// There is no setter, but the returned list is the one WriteBinary writes, so callers can
        /// edit it in place.
        /// </summary>
        public List<GameObjectSource> GameObjectSources
        {
            get
            {
                return game_object_sources;
            }
        }
        #endregion
    }
}
