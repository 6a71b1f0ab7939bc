/*
 * Integration tests that build levels as the game does and then step them. They share the "Game"
 * collection fixture, which supplies the running game and its Content manager; tests in one
 * collection run one after another, which matters because they share keyboard state and
 * Data.saved_data. Levels come from LevelReader.AddToLevel or from copies of Data.levels, input
 * goes through Hold, and outcomes are judged by which objects remain in GameObjects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Box2DX.Common;
using ContentLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MindBender.Tests
{
    /// <summary>
    /// The level objects as the game builds and runs them, with content loaded by the game.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        /// <summary>
        /// The game whose Content manager loads the compiled body, particle and level assets.
        /// </summary>
        private readonly GameFixture game;

        public LevelTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// A level holding Elly in the top left corner, then the given objects.
        /// </summary>
        private static Level Build(params (int type, float x, float y, int association, int direction)[] objects)
        {
            Level level = new Level();
            // Elly is always added first, at (30, 30) with association 0 facing right, so every
            // built level has a Cursor.
            LevelReader.AddToLevel(GameObjectContent.OBJECT_TYPE_PLAYER, level, new Vector2(30, 30), 0, Constants.RIGHT);
            foreach (var o in objects)
                LevelReader.AddToLevel(o.type, level, new Vector2(o.x, o.y), o.association, o.direction);
            return level;
        }

        private static T Find<T>(Level level) where T : GameObject
        {
            // Gives null when no object of the type is left, which the Null and NotNull assertions
            // rely on.
            return level.GameObjects.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Plays at the given difficulty, whose enemy values the saved data applies as it saves.
        /// </summary>
        private static void PlayAt(int difficulty)
        {
            Data.saved_data.Difficulty = difficulty;
            // Saving to a random temporary path applies the difficulty while leaving any real save
            // file alone.
            Data.saved_data.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName()));
        }

        /// <summary>
        /// Holds the given keys down for the game's next readings of the keyboard, through
        /// MonoGame's internal setter of the pressed keys.
        /// </summary>
        private static void Hold(params Keys[] keys)
        {
            // The keys stay pressed until the next call, and Hold() with no keys releases them
            // all. If MonoGame has no such method, GetMethod returns null and Invoke throws.
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { keys.ToList() });
        }

        /// <summary>
        /// The arrow keys that walk Elly toward a point.
        /// </summary>
        private static Keys[] Toward(Level level, Vec2 point)
        {
            // Each axis uses a dead zone of 4 units. For example, a way of (10, -3) gives only the
            // right key, and y growing downward maps a positive y to the down key.
            Vec2 way = point - level.Cursor.Body.GetPosition();
            List<Keys> keys = new List<Keys>();
            if (System.Math.Abs(way.X) > 4)
                keys.Add(way.X > 0 ? CursorController.CONTROL_RIGHT : CursorController.CONTROL_LEFT);
            if (System.Math.Abs(way.Y) > 4)
                keys.Add(way.Y > 0 ? CursorController.CONTROL_DOWN : CursorController.CONTROL_UP);
            return keys.ToArray();
        }

        private static void Run(Level level, int updates)
        {
            // Each Update is one step of 0.05 seconds of game time, the step the cannon and
            // minute-long tests count in.
            for (int i = 0; i < updates; i++)
                level.Update();
        }

        [Fact]
        public void EachCustomTypeLoadsWithTheValuesOfItsSource()
        {
            BodyInstructions cursor = game.Game.Content.Load<BodyInstructions>("Body Instructions\\CursorBodyInstructions");
            Assert.Equal(2, cursor.LinearDamping);
            Assert.True(cursor.FixedRotation);
            BodyInstructions crate = game.Game.Content.Load<BodyInstructions>("Body Instructions\\MetalCrateFRS");
            // The expected mass is 1600 square units at a density of 1e-4, which is 0.16, checked
            // to 4 decimal places.
            Assert.Equal(0.16f, crate.AddToWorld(new Level(), 100, 100).GetMass(), 4);

            ParticleInstructions fire = game.Game.Content.Load<ParticleInstructions>("Particle Instructions\\FireFadeInstructions");
            // Colours authored from three channels read back with alpha 255.
            Assert.Equal(new[] { new Color(255, 255, 160, 255), new Color(255, 140, 0, 255), new Color(160, 20, 0, 0) }, fire.ColorInstructions);
            Assert.Equal(new[] { 0.3f, 0.7f }, fire.ColorMarkers);

            Level tutorial = game.Game.Content.Load<Level>("Levels\\TutorialLevel");
            // The tutorial's Elly position and association come from the level file, not from
            // Build.
            Assert.Equal(new Vec2(70, 110), tutorial.Cursor.Body.GetPosition());
            Assert.Equal(0, tutorial.Cursor.Association);
            Assert.Equal(10, tutorial.GameObjects.OfType<DialogueTrigger>().Count());
        }

        [Fact]
        public void EllyWalkingIntoAWallStopsAtIt()
        {
            Level level = Build();
            for (int row = 0; row < 5; row++)
                LevelReader.AddToLevel(GameObjectContent.METAL_BLOCK, level, new Vector2(110, 10 + 20 * row), 0, 0);
            for (int i = 0; i < 200; i++)
            {
                // The force is applied to the body directly, so this test needs no keyboard input.
                level.Cursor.Body.ApplyForce(new Vec2(CursorController.CURSOR_MOVEMENT_FORCE, 0), level.Cursor.Body.GetWorldCenter());
                level.Update();
            }
            // The wall's face is at 100 and Elly's radius 10.
            Assert.InRange(level.Cursor.Body.GetPosition().X, 85, 91);
            // A speed near zero shows she is at rest against the wall, not bouncing off it.
            Assert.InRange(level.Cursor.Body.GetLinearVelocity().Length(), 0, 1);
        }

        [Fact]
        public void AWoodCrateThrownAtAWallBreaksAndDropsItsPack()
        {
            // Both crates move toward the wall. The one at 150 units a second breaks and, with
            // association 1, leaves a HealthPack. The one at 40 stays whole, so no PoisonPack
            // appears.
            Level level = Build((GameObjectContent.WOOD_CRATE, 300, 300, 1, 0), (GameObjectContent.WOOD_CRATE, 300, 400, 2, 0));
            // Wall rows 12 to 21 place blocks from y = 250 to 430, in the path of both crates at y
            // = 300 and 400.
            for (int row = 12; row < 22; row++)
                LevelReader.AddToLevel(GameObjectContent.METAL_BLOCK, level, new Vector2(410, 10 + 20 * row), 0, 0);
            WoodCrate thrown = level.GameObjects.OfType<WoodCrate>().First();
            WoodCrate slow = level.GameObjects.OfType<WoodCrate>().Last();
            thrown.Body.SetLinearVelocity(new Vec2(150, 0));
            slow.Body.SetLinearVelocity(new Vec2(40, 0));
            Run(level, 60);

            Assert.DoesNotContain(thrown, level.GameObjects);
            Assert.NotNull(Find<HealthPack>(level));
            Assert.Contains(slow, level.GameObjects);
            Assert.Null(Find<PoisonPack>(level));
        }

        [Fact]
        public void AButtonOpensTheGatesOfItsAssociationAndZeroEndsTheLevel()
        {
            // A metal crate pushed from 240 at 60 units a second presses the button at 310. Only
            // the gate sharing the button's association, 1, is removed.
            Level level = Build((GameObjectContent.BUTTON, 310, 300, 1, Constants.RIGHT), (GameObjectContent.GATE, 500, 300, 1, Constants.RIGHT),
                (GameObjectContent.GATE, 600, 300, 2, Constants.RIGHT), (GameObjectContent.METAL_CRATE, 240, 300, 0, 0));
            Gate[] gates = level.GameObjects.OfType<Gate>().ToArray();
            Find<MetalCrate>(level).Body.SetLinearVelocity(new Vec2(60, 0));
            Run(level, 40);
            Assert.DoesNotContain(gates[0], level.GameObjects);
            Assert.Contains(gates[1], level.GameObjects);
            Assert.False(level.LevelIsDone);

            // A button with association 0 finishes the level instead of opening a gate.
            level = Build((GameObjectContent.BUTTON, 310, 300, 0, Constants.RIGHT), (GameObjectContent.WOOD_CRATE, 240, 300, 0, 0));
            Find<WoodCrate>(level).Body.SetLinearVelocity(new Vec2(60, 0));
            Run(level, 40);
            Assert.True(level.LevelIsDone);
        }

        [Fact]
        public void AVortexPullsObjectsInAndAnExplosionPushesThemAway()
        {
            // The vortex reaches 80 units.
            Level level = Build((GameObjectContent.METAL_CRATE, 360, 300, 0, 0));
            MetalCrate crate = Find<MetalCrate>(level);
            // The crate is 60 units from the vortex, inside its reach, so after 10 updates its x
            // velocity points back toward it.
            level.Add(new Vortex(level, 300, 300));
            Run(level, 10);
            Assert.True(crate.Body.GetLinearVelocity().X < 0);

            level = Build((GameObjectContent.METAL_CRATE, 400, 300, 0, 0));
            crate = Find<MetalCrate>(level);
            // The crate 100 units to the right of the explosion is moving right after a single
            // update.
            level.Add(new ExplosionForce(level, 300, 300, 200, 50));
            Run(level, 1);
            Assert.True(crate.Body.GetLinearVelocity().X > 0);
        }

        [Fact]
        public void ABarrelHitHardExplodesAndHurtsTheEnemyBesideIt()
        {
            // The wood crate is thrown into the barrel at 400, and the enemy stands 70 units
            // beyond it.
            Level level = Build((GameObjectContent.EXPLOSIVE_BARREL, 400, 300, 0, 0), (GameObjectContent.WOOD_CRATE, 300, 300, 0, 0),
                (GameObjectContent.DEFAULT_ENEMY, 470, 300, -1, Constants.DOWN));
            DefaultEnemy enemy = Find<DefaultEnemy>(level);
            Find<WoodCrate>(level).Body.SetLinearVelocity(new Vec2(150, 0));
            Run(level, 60);
            Assert.Null(Find<ExplosiveBarrel>(level));
            Assert.True(enemy.Hp < DefaultEnemy.ENEMY_HP);
        }

        [Fact]
        public void ACannonFiresABallThatExplodesOnTheWallAndReloads()
        {
            Level level = Build((GameObjectContent.CANNON_TRAP, 100, 300, 0, Constants.RIGHT));
            for (int row = 12; row < 18; row++)
                LevelReader.AddToLevel(GameObjectContent.METAL_BLOCK, level, new Vector2(410, 10 + 20 * row), 0, 0);
            // The cannon fires its first ball within two updates.
            Run(level, 2);
            CannonBall ball = Find<CannonBall>(level);
            Assert.NotNull(ball);
            // The ball flies at 50 units a second, 2.5 an update.
            Run(level, 150);
            Assert.DoesNotContain(ball, level.GameObjects);
            Assert.NotNull(Find<Explosion>(level));
            Run(level, 2);
            Assert.NotNull(Find<CannonBall>(level));
        }

        [Fact]
        public void ALaserBeamKillsTheFirstGuardInItsPath()
        {
            PlayAt(Constants.DIFFICULTY_NORMAL);
            // The guard at 300 stands in the beam of the laser at 100 and shields the guard at 600
            // behind it.
            Level level = Build((GameObjectContent.LASER_TRAP, 100, 300, 0, Constants.RIGHT), (GameObjectContent.DEFAULT_ENEMY, 300, 300, -1, Constants.DOWN),
                (GameObjectContent.DEFAULT_ENEMY, 600, 300, -1, Constants.DOWN));
            DefaultEnemy[] guards = level.GameObjects.OfType<DefaultEnemy>().ToArray();
            Run(level, 150);
            Assert.DoesNotContain(guards[0], level.GameObjects);
            Assert.Contains(guards[1], level.GameObjects);
        }

        [Fact]
        public void AGuardThatStartsDownPatrolsToTheWallBelowAndBackUp()
        {
            PlayAt(Constants.DIFFICULTY_NORMAL);
            // Elly, in the top left corner, stays hidden behind the wall above the guard.
            Level level = Build((GameObjectContent.DEFAULT_ENEMY, 50, 210, -1, Constants.DOWN), (GameObjectContent.METAL_BLOCK, 30, 110, 0, 0),
                (GameObjectContent.METAL_BLOCK, 50, 110, 0, 0), (GameObjectContent.METAL_BLOCK, 70, 110, 0, 0), (GameObjectContent.METAL_BLOCK, 50, 310, 0, 0));
            DefaultEnemy guard = Find<DefaultEnemy>(level);
            // It turns in the rows beside the walls: up from row 14, down from row 6.
            for (int i = 0; i < 600 && guard.Body.GetPosition().Y < 280; i++)
                level.Update();
            Assert.True(guard.Body.GetPosition().Y >= 280);
            for (int i = 0; i < 600 && guard.Body.GetPosition().Y >= 140; i++)
                level.Update();
            Assert.True(guard.Body.GetPosition().Y < 140);
            Assert.InRange(guard.Body.GetPosition().X, 40, 60);
        }

        [Fact]
        public void HoldingTheVortexOrBallKeyTurnsItOnOnce()
        {
            Level level = ScreenTests.OnlyElly(400, 300, 3);
            // Each key is held for longer than Elly's 20 updates between toggles.
            foreach (Keys key in new[] { CursorController.CONTROL_VORTEX, CursorController.CONTROL_ENERGY_BALL })
            {
                Hold(key);
                Run(level, 30);
                // Releasing every key for one update means the next key starts from nothing held.
                Hold();
                Run(level, 1);
            }
            Assert.NotNull(Find<Vortex>(level));
            Assert.NotNull(Find<Ball>(level));
        }

        [Fact]
        public void AnAlertedGuardChasesEllyAndHurtsHerByContact()
        {
            // The guard is 100 units right of Elly and faces her; 400 updates give it 20 seconds
            // to reach her.
            Level level = Build((GameObjectContent.DEFAULT_ENEMY, 130, 30, 0, Constants.LEFT));
            float start = level.Cursor.Hp;
            Run(level, 400);
            Assert.True(level.Cursor.Hp < start);

            // A path between two blocks that touch at a corner goes round them, not through the
            // gap that no body fits.
            level = Build((GameObjectContent.METAL_BLOCK, 130, 110, 0, 0), (GameObjectContent.METAL_BLOCK, 110, 130, 0, 0));
            // The grid is updated before the search so that it knows about the two blocks just
            // added.
            level.LevelGrid.Update();
            // Blocks (5, 5) and (6, 6) are diagonal neighbours. A result of more than one block
            // shows the path does not cut straight across the corner.
            Assert.True(Path.AStar(level, level.LevelGrid.GetBlockFromIndex(5, 5), level.LevelGrid.GetBlockFromIndex(6, 6)).Count() > 1);

            // A scientist caught in Boss 2's shockwave takes fright.
            level = Build((GameObjectContent.BOSS_2, 400, 300, 0, Constants.LEFT), (GameObjectContent.SCIENTIST, 400, 400, -1, Constants.DOWN));
            Find<Boss2>(level).PutDownCrate = true;
            Run(level, 12);
            Assert.True(Find<Scientist>(level).Scared);
        }

        [Fact]
        public void PushingTheLevelsObjectsIntoTheFirstBossBeatsItAndItsSoulEndsTheLevel()
        {
            PlayAt(Constants.DIFFICULTY_NORMAL);
            // Index 6 of Data.levels is LEVEL_6, the first boss level. It is copied so that the
            // shared template is left untouched for other tests.
            Level level = Data.levels[6].Copy();
            Boss1 boss = Find<Boss1>(level);
            // Each object rests against a wall between it and the boss; Elly stands beside it and
            // pushes it past the wall's end, from where the boss's vortex pulls it in.
            foreach (PhysicsObject thing in level.GameObjects.Where(o => o is WoodCrate || o is ExplosiveBarrel).ToArray())
            {
                Vec2 side = thing.Body.GetPosition() - boss.Body.GetPosition();
                side.Normalize();
                for (int i = 0; i < 600 && level.GameObjects.Contains(thing); i++)
                {
                    // (side.Y, -side.X) is side turned a quarter turn, so the spot lies 60 units
                    // to the side of the object, across the line toward the boss. Elly walks there
                    // until she is within 15 units, then holds the push key.
                    Vec2 spot = thing.Body.GetPosition() + 60 * new Vec2(side.Y, -side.X);
                    Hold((spot - level.Cursor.Body.GetPosition()).Length() > 15 ? Toward(level, spot) : new[] { CursorController.CONTROL_PUSH });
                    level.Update();
                }
            }
            Assert.DoesNotContain(boss, level.GameObjects);
            for (int i = 0; i < 1000 && !level.LevelIsDone; i++)
            {
                // Once no soul remains, Toward is given Elly's own position, so no key is held.
                Hold(Toward(level, ((PhysicsObject)Find<Soul>(level) ?? level.Cursor).Body.GetPosition()));
                level.Update();
            }
            // Releasing the keys keeps later tests from starting with keys pressed.
            Hold();
            Assert.True(level.LevelIsDone);
        }

        [Fact]
        public void EveryLevelHoldsItsBossAndRunsAMinuteWithoutInput()
        {
            System.Type[] bosses = { typeof(Boss1), typeof(Boss2), typeof(Boss3), typeof(FinalBossForm2), typeof(FinalBoss) };
            // These are indices into Data.levels, one for each boss in the array above. Challenge
            // levels are not in Data.levels, so IndexOf gives -1, boss becomes -1, and no boss is
            // required of them.
            int[] boss_levels = { 6, 12, 18, 24, 25 };
            foreach (Level template in Data.levels.Concat(Data.challenges))
            {
                Level level = template.Copy();
                int boss = System.Array.IndexOf(boss_levels, Data.levels.IndexOf(template));
                if (boss >= 0)
                    Assert.Contains(level.GameObjects, o => o.GetType() == bosses[boss]);
                // 1200 steps of 0.05 seconds.
                for (int i = 0; i < 1200 && !level.LevelIsDone && level.Cursor.Hp > 0; i++)
                    level.Update();
            }
        }
    }
}
