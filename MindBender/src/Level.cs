/*
 * Owns one play session: the Box2D world, the game object list, the cursor, status panels and a
 * per-frame obstacle board used alongside the LevelGrid. Update runs a fixed order: pathfinding,
 * obstacle board, a physics step, collision callbacks gathered by the ContactHandler, queued
 * deletions and insertions, then every object's Update. Objects add or remove others only through
 * InsertionQueue and DeletionQueue, applied before the update loop. Draw renders separate alpha,
 * additive and status-panel batches. GetSource and Copy work from each PhysicsObject's
 * GameObjectSource.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Box2DX.Dynamics;
using Box2DX.Collision;
using Box2DX.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ContentLibrary;

namespace MindBender
{
    public class Level : Scene
    {
        #region Declarations

        // Number of game world coordinate units margin left around level.
        public const float LEVEL_MARGIN = 50;

        // Physic simulation step.
        public const float SIMULATE_TIME = 0.050f; // 20 ticks per second.

        // Physic simulation iterations per loop.
        public const int SIMULATE_ITERATIONS = 10;

        // Objects in the world.
        private List<GameObject> game_objects;

        // Game cursor. 
        private Cursor cursor;

        // Game physic world.
        private World world;

        // Handler for clashing objects. 
        private ContactHandler contact_handler;

        // List of game objects to be deleted.
        private Queue<GameObject> deletion_queue;

        // List of game objects to be added.
        private Queue<GameObject> insertion_queue;

        // Friction between obstacles and other game objects. 
        public const float WALL_FRICTION = 0.75f;

        // Status panels.
        private List<StatusPanel> status_panels;

        // Grid collision array of span DWIDTH, DHEIGHT. 
        // If there is an obstacle present it is true.
        private bool[,] obstacle_board;

        // LevelGrid
        private LevelGrid level_grid;

        // Counts number of frames that has occured since the level started. 
        private int frame_count;

        // Indicates that the level is over. 
        private bool level_is_done;

        // EventHandler for dialog.
        public event EventHandler<DialogEventArgs> SpawnedDialog;

        //The level id.
        private int lid;

        //The amount of frame left.
        private int level_count_down;
        #endregion

        #region Initialization
        /// <summary>
        /// Creates an empty level. The world bounds are the grid extent in world units plus
        /// LEVEL_MARGIN on every side, so the lower corner is (-50, -50). Gravity is zero, and the
        /// third World argument is Box2DX's doSleep flag, set false.
        /// </summary>
        public Level()
        {

            // Instantiate physic system. 
            AABB level_dimentions = new AABB();
            level_dimentions.LowerBound = new Vec2(-LEVEL_MARGIN, -LEVEL_MARGIN);
            level_dimentions.UpperBound = new Vec2((Constants.DWIDTH * Constants.GRID_SIZE) + LEVEL_MARGIN, (Constants.DHEIGHT * Constants.GRID_SIZE) + LEVEL_MARGIN);
            
            //Store game objects.
            game_objects = new List<GameObject>();

            // Instantiate box2d world.
            world = new World(level_dimentions, new Vec2(0, 0), false);

            // Instantiate contact handler.
            contact_handler = new ContactHandler();
            world.SetContactListener(contact_handler);

            // Instantiate deletion queue.
            deletion_queue = new Queue<GameObject>();

            // Instantiate insertion queue.
            insertion_queue = new Queue<GameObject>();

            //The obstacle board.
            obstacle_board = new bool[Constants.DWIDTH, Constants.DHEIGHT];

            //Create a level grid.
            level_grid = new LevelGrid(this);

            //Intialize counter.
            frame_count = 0;

            //Initalize status panels.
            status_panels = new List<StatusPanel>();

            //Level status. 
            level_is_done = false;

            //Dont count down.
            level_count_down = -1;
        }

        /// <summary>
        /// Does the same setup as the parameterless constructor, then loads the file. The file
        /// holds an Int32 entity count followed, per entity, by an Int32 type, a Vec2 location, an
        /// Int32 association and an Int32 direction, each passed to LevelReader.AddToLevel.
        /// </summary>
        public Level(string file_path)
        {
            // Instantiate physic system. 
            AABB level_dimentions = new AABB();
            level_dimentions.LowerBound = new Vec2(-LEVEL_MARGIN, -LEVEL_MARGIN);
            level_dimentions.UpperBound = new Vec2((Constants.DWIDTH * Constants.GRID_SIZE) + LEVEL_MARGIN, (Constants.DHEIGHT * Constants.GRID_SIZE) + LEVEL_MARGIN);

            //Store game objects.
            game_objects = new List<GameObject>(); 

            // Instantiate box2d world.
            world = new World(level_dimentions, new Vec2(0, 0), false);

            // Instantiate contact handler.
            contact_handler = new ContactHandler();
            world.SetContactListener(contact_handler);

            // Instantiate deletion queue.
            deletion_queue = new Queue<GameObject>();

            // Instantiate insertion queue.
            insertion_queue = new Queue<GameObject>();

            //The obstacle board.
            obstacle_board = new bool[Constants.DWIDTH, Constants.DHEIGHT];

            //Create a level grid.
            level_grid = new LevelGrid(this);

            //Initalize status panels.
            status_panels = new List<StatusPanel>();

            //Level status. 
            level_is_done = false;

            //Level is not counting down.
            level_count_down = -1;

            // Read in the game data.
            GameDataReader reader = new GameDataReader(file_path);
            // The finally closes the reader even if a read or AddToLevel throws; the exception
            // still leaves the constructor.
            try
            {
                int entities = reader.ReadInt32();

                for (int i = 0; i < entities; i++)
                {
                    int type = reader.ReadInt32();
                    // Locations are stored as Box2D Vec2 values and converted with Util.Convert
                    // before use.
                    Vector2 location = Util.Convert(reader.ReadVec2());
                    int association = reader.ReadInt32();
                    int direction = reader.ReadInt32();  

                    LevelReader.AddToLevel(type, this, location, association, direction);
                }
            }
            finally
            {
                reader.Close();
            }

            //Intialize counter.
            frame_count = 0;
        }
        #endregion

        #region Logic
        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing for an object that is
        /// not in the list.
        /// </summary>
        public void ProcessDeletions()
        {
            while (deletion_queue.Count > 0)
            {
                game_objects.Remove(deletion_queue.Dequeue());
            }
        }

        /// <summary>
        /// Objects are appended in queue order, so a new object is updated and drawn after existing
        /// ones; an object queued twice appears twice.
        /// </summary>
        public void ProcessInsertions()
        {
            while (insertion_queue.Count > 0)
            {
                game_objects.Add(insertion_queue.Dequeue());
            }
        }

        /// <summary>
        /// The order matters. The obstacle board is rebuilt before the physics step,
        /// HandleCollisions can only run after Step has filled the contact queue, and
        /// UpdateGameObjects applies pending queue changes before updating.
        /// </summary>
        public override void Update()
        {
            //Increment counter.
            frame_count++;
            
            //Update audio. 
            Data.audio_engine.Update();
       
            //Update the pathfinding. 
            level_grid.Update(); 

            //Construct the obstacle board for the current set of GameObjects
            ConstructObstacleBoard();

            // Simulate physics.
            world.Step(SIMULATE_TIME, SIMULATE_ITERATIONS, SIMULATE_ITERATIONS);

            //Handle collisions.
            HandleCollisions();

            //Update all the Gameobjects.
            UpdateGameObjects();
            

            // Cursor must be set before the first Update, since its body is read every frame.
            // Leaving the level area ends the level.
            Vec2 curLocation = Cursor.Body.GetPosition();
            if (!LevelGrid.IsInLevel(curLocation.X, curLocation.Y))
            {
                level_is_done = true;
            }
            
            //End level.
            if (level_count_down > 0)
            {
                // The countdown drops by one per Update. Set to 3, it becomes 2, 1 and 0 over
                // three Updates, and the fourth marks the level done. Any negative value, such as
                // the initial -1, never ends the level.
                level_count_down--;
            }
            else
            {
                if (level_count_down == 0)
                    level_is_done = true;
            }
        }
        
        /// <summary>
        /// Rebuilds the board from scratch every Update, so a reference taken from ObstacleBoard
        /// earlier goes stale. Grid points of every Obstacle are marked, and each must lie within
        /// DWIDTH by DHEIGHT or the indexing throws.
        /// </summary>
        private void ConstructObstacleBoard()
        {
            //Reset the obstacle board.
            obstacle_board = new bool[Constants.DWIDTH, Constants.DHEIGHT];

            foreach (GameObject gameObject in game_objects)
            {
                // Checks out a block's indices and mark them as being taken
                if (gameObject is Obstacle)
                {
                    foreach (Vector2 obstacleIndex in ((Obstacle)gameObject).GetOccupiedGridPoints())
                    {
                        obstacle_board[(int)obstacleIndex.X, (int)obstacleIndex.Y] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Drains every contact recorded during the last Step. Contacts with a null body on either
        /// side are dropped. Both bodies get Collide with the same speed, the length of the contact
        /// velocity, and the first body is called first.
        /// </summary>
        private void HandleCollisions()
        { 
            Queue<ContactMemory> contacts = contact_handler.ContactMemories;
            while (contacts.Count > 0)
            {
                ContactMemory contact = contacts.Dequeue(); 
                if (contact.ContactBody1 != null && contact.ContactBody2 != null)
                {
                    // Apply collision functions.
                    contact.ContactBody1.Collide(contact.ContactBody2, contact.ContactVelocity.Length());
                    contact.ContactBody2.Collide(contact.ContactBody1, contact.ContactVelocity.Length());
                }
            }
        }

        /// <summary>
        /// Deletions run before insertions, so an object queued for both in one frame ends up in
        /// the list. Anything queued during the loop below waits until the next frame.
        /// </summary>
        private void UpdateGameObjects()
        {
            //Remove physicsobject from the world.
            ProcessDeletions();
            //Add physicsobject from the world.
            ProcessInsertions();

            //Update all the game_objects. 

            foreach (GameObject gameObject in game_objects)
            {
                // Changing a List during foreach throws InvalidOperationException, so objects must
                // use the queues here rather than editing game_objects.
                gameObject.Update();
            }
        }

        #endregion

        #region GameObject Maintence
        public void Add(GameObject game_object)
        {
            game_objects.Add(game_object);
        }

        /// <summary>
        /// Builds an object from a type index; unknown indices fall to the default case and add
        /// nothing. These calls change the list at once rather than through the queues, so they
        /// must not run during UpdateGameObjects.
        /// </summary>
        public void Add(int type, Vector2 location, int association, int direction)
        {
            switch (type)
            {
                case Constants.CURSOR_INDEX:
                    // This also sets the level's Cursor; a second one replaces the reference but
                    // leaves the first in the list.
                    Cursor = new Cursor(this, location.X, location.Y, association, direction);
                    Add(Cursor);
                    break;
                case Constants.BALL_INDEX:
                    Add(new Ball(this, location.X, location.Y));
                    break;
                case Constants.DEFAULT_ENEMY_INDEX:
                    Add(new DefaultEnemy(this, location.X, location.Y, association, direction));
                    break;
                case Constants.METAL_BLOCK_INDEX:
                    Add(new MetalBlock(this, location.X, location.Y));
                    break;
                case Constants.WOOD_BLOCK_INDEX:
                    Add(new WoodBlock(this, location.X, location.Y));
                    break;
                case Constants.METAL_CRATE_INDEX:
                    Add(new MetalCrate(this, location.X, location.Y));
                    break;
                case Constants.WOOD_CRATE_INDEX:
                    Add(new WoodCrate(this, location.X, location.Y, association));
                    break;
                case Constants.BUTTON_INDEX:
                    Add(new Button(this, location.X, location.Y, association, direction));
                    break;
                case Constants.GATE_INDEX:
                    Add(new Gate(this, location.X, location.Y, association, direction));
                    break;
                case Constants.CANNON_INDEX:
                    Add(new Cannon(this, location.X, location.Y, association, direction));
                    break;
                case Constants.LASER_INDEX:
                    Add(new Laser(this, location.X, location.Y, association, direction));
                    break;
                case Constants.EXPLOSIVE_BARREL_INDEX:
                    Add(new ExplosiveBarrel(this, location.X, location.Y));
                    break;
                case Constants.DIALOGUE_TRIGGER_INDEX:
                    Add(new DialogueTrigger(this, location.X, location.Y, association));
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Four batches in order: the background and three alpha layers with non-premultiplied
        /// blending, additive objects over them, and status panels on top. In debug mode a grid
        /// overlay follows, tinted translucent red across an 800 by 600 rectangle.
        /// </summary>
        public override void Draw(SpriteBatch sprite_batch)
        {
            // Draw background.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            sprite_batch.Draw(Data.background_texture, Vector2.Zero, Color.White);

            // Draw game objects.
            DrawGameObjectsAlpha(sprite_batch);

            sprite_batch.End();

            // Draw additive game objects.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            DrawGameObjectsAdditive(sprite_batch);

            sprite_batch.End();

            // Draw status panels.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Draw status panels.
            DrawStatusPanels(sprite_batch);

            sprite_batch.End();

            if (Constants.debug)
            {
                sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                //Display the level grid for debugging. 
                LevelGrid.DebugDraw(sprite_batch);
                sprite_batch.Draw(Data.level_grid_texture, new Rectangle(0, 0, 800, 600), new Color(255,0,0,64)); 
                sprite_batch.End();
            }
        }
        public void DrawStatusPanels(SpriteBatch sprite_batch)
        {
            foreach (StatusPanel sp in status_panels)
            {
                sp.Draw(sprite_batch);
            } 
        }
        /// <summary>
        /// Used for cinematic sequence.
        /// </summary>
        /// <param name="sprite_batch"></param>
        public void DrawWithoutStatusPanel(SpriteBatch sprite_batch)
        {
            // Draw background.
            sprite_batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // Only the alpha pass is drawn here, so additive effects such as explosion fire are
            // left out along with the panels.
            sprite_batch.Draw(Data.background_texture, Vector2.Zero, Color.White);

            // Draw game objects.
            DrawGameObjectsAlpha(sprite_batch);

            sprite_batch.End();
        }

        /// <summary>
        /// Each layer loops over all objects. Every back layer is drawn before any Draw, and every
        /// Draw before any front layer, whatever the list order.
        /// </summary>
        private void DrawGameObjectsAlpha(SpriteBatch sprite_batch)
        {
            //First layer. 
            foreach (GameObject gameObject in game_objects)
            {
                gameObject.DrawBackLayer(sprite_batch);
            }

            //Second layer. 
            foreach(GameObject gameObject in game_objects)
            {
                gameObject.Draw(sprite_batch); 
            }

            //Third layer. 
            foreach (GameObject gameObject in game_objects)
            {
                gameObject.DrawFrontLayer(sprite_batch);
            }
        }

        private void DrawGameObjectsAdditive(SpriteBatch sprite_batch)
        {
            foreach (GameObject gameObject in game_objects)
            {
                gameObject.DrawAdditive(sprite_batch);
            }
        }
#endregion 

        #region Events
        public void SpawnDialog(int association)
        {
            // Raised only when a handler is subscribed; the association is passed through
            // unchanged in DialogEventArgs.
            if (SpawnedDialog != null)
            {
                SpawnedDialog(this, new DialogEventArgs(association));
            }
        }
        #endregion

        #region Getters
        public Box2DX.Dynamics.World World
        {
            get
            {
                return world;
            }
        }

        public List<GameObject> GameObjects
        {
            get
            { 
                // Returns the live list, not a copy. Callers that add or remove objects while
                // updates run must use the queues instead.
                return game_objects;
            }
        }

        public Queue<GameObject> DeletionQueue
        {
            get
            {
                return deletion_queue;
            }
        }
        public Queue<GameObject> InsertionQueue
        {
            get
            {
                return insertion_queue;
            }
        }
        /// <summary>
        /// Setting this only changes the reference; the object is not added to GameObjects.
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                return cursor;
            }
            set
            {
                this.cursor = value;
            }
        }

        public List<StatusPanel> StatusPanels
        {
            get
            {
                return status_panels;
            }
            set
            {
                status_panels = value;
            }

        }

        public bool[,] ObstacleBoard
        {
            get
            {
                return obstacle_board;
            }
        }

        public LevelGrid LevelGrid
        {
            get
            {
                return level_grid; 
            }
        }

        /// <summary>
        /// Set by Update when the cursor leaves the level or the countdown runs out; nothing in
        /// this class clears it.
        /// </summary>
        public bool LevelIsDone
        {
            get
            {
                return level_is_done;
            }
            set
            {
                level_is_done = value;
            }
        }

        /// <summary>
        /// Incremented at the start of each Update, so it reads 1 during the first frame's object
        /// updates.
        /// </summary>
        public int FrameCount
        {
            get
            {
                return frame_count;
            }
            set
            {
                frame_count = value;
            }
             
        }

        /// <summary>
        /// Only PhysicsObject entries are described; other GameObjects are left out of the result.
        /// </summary>
        public ContentLibrary.LevelSource GetSource()
        {
            ContentLibrary.LevelSource source = new ContentLibrary.LevelSource();

            ContentLibrary.GameObjectSource gso; 

            foreach (GameObject go in game_objects)
            {
                if (go is PhysicsObject)
                {
                    gso = (go as PhysicsObject).GetSource();
                    source.Add(gso); 
                }
            }
            return source;
        }

        public int LID
        {
            get
            {
                return lid;
            }
            set
            {
                lid = value; 
            }
        }

        /// <summary>
        /// -1 means no countdown. A positive value n ends the level on the (n + 1)th following
        /// Update.
        /// </summary>
        public int LevelCountDown
        {
            get
            {
                return level_count_down;
            }
            set
            {
                level_count_down = value; 
            }
        }
        #endregion

        #region Pathfinding
        public void ResetPathfinding()
        {
            level_grid.ResetPathfinding();
        }

        public void ResetSearching()
        {
            level_grid.ResetSearching();
        }
        #endregion

        /// <summary>
        /// Rebuilds a fresh level from each PhysicsObject's source through LevelReader.AddToLevel,
        /// skipping null sources. Only type, location, association and direction carry over. State
        /// such as hit points, velocity, pending queue items, LID and LevelCountDown does not.
        /// </summary>
        public Level Copy()
        {
            Level new_level = new Level();

            ContentLibrary.GameObjectSource src;

            foreach (GameObject go in this.GameObjects)
            {
                if (go is PhysicsObject)
                {
                    src = (go as PhysicsObject).GetSource(); 

                    if (src != null)
                    LevelReader.AddToLevel(src.Type, new_level, Util.Convert(src.Location), src.Association, src.Direction); 
                }

            }

            return new_level;
        }
    }
}
