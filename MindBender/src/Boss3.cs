/*
 * A fearless boss enemy built on Enemy. Its constructor builds a body from the third-boss body
 * instructions, attaches a Boss3Controller and gives it a one-texture sprite. Firing takes two
 * steps: FireBall only records a pending force, and the next Update spawns an EnemyBall at the
 * boss's position, queues it for insertion and pushes it with that force. Each Update also turns
 * the ring that DrawFrontLayer spins over the body. Removing the boss from the level leaves a Soul
 * where it stood.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Common;
using ContentLibrary;

namespace MindBender
{
    public class Boss3 : Enemy
    {
        public const float ENEMY_SIZE = 50;
        public const float ENEMY_ATTACK_DAMAGE = 5;
        public const float ENEMY_COLLISION_DAMAGE = 5;
        public const int ENEMY_INVINCIBILITY = 10;
        public const float ENEMY_HP = 60;

        bool fire_ball;
        /// <summary>
        /// Held from FireBall until the next Update, and read only while fire_ball is true.
        /// </summary>
        Vec2 ball_initial_force;

        public const float MAX_TURN = 5f;
        public const float TURN_SPEED = 0.1f;
        /// <summary>
        /// Ring rotation in radians, passed straight to SpriteBatch.Draw. It grows by TURN_SPEED on
        /// every Update and is never wrapped, so at 0.1 per update one full turn takes about 63
        /// updates.
        /// </summary>
        private float ring_theta;

        public Boss3(Level level, float location_x, float location_y, int association, int direction)
            : base(level, location_x, location_y, association, direction, ENEMY_HP)
        {
            fire_ball = false;
            ball_initial_force = new Vec2(0, 0);

            BodyInstructions binst = Data.third_boss_body_instructions;
            // The group is set on the shared body instructions before SetBody. In Box2D, shapes
            // that share the same negative group never collide with one another.
            binst.SetFilterGroup(-3);
            SetBody(binst, location_x, location_y);

            AddController(new Boss3Controller(this));

            CircularArray<Texture2D> textures = new CircularArray<Texture2D>(1);
            textures.Insert(Data.Boss3_center_texure);
            sprite = new Sprite(textures, 5);

            ring_theta = 0;
        }

        public void FireBall(Vec2 ball_initial_force)
        {
            fire_ball = true;
            this.ball_initial_force = ball_initial_force;
        }

        public override void Update()
        {
            base.Update();
            // At most one ball comes out per Update. Several FireBall calls before an Update each
            // overwrite the stored force, and only the last one is used.
            if (fire_ball)
            {
                Vec2 position = Body.GetPosition();
                EnemyBall ball = new EnemyBall(level, position.X, position.Y);
                level.InsertionQueue.Enqueue(ball);
                // The force is applied right after queuing, on the body the EnemyBall constructor
                // has already created, so the ball's launch doesn't wait for insertion.
                ball.Body.ApplyForce(ball_initial_force, ball.Body.GetWorldCenter());
                fire_ball = false;
            }
            ring_theta += TURN_SPEED;

        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            // Adding PI draws the center texture half a turn away from sprite_rotation.
            sprite.Draw(sprite_batch, Util.Convert(Body.GetPosition()), ENEMY_SIZE, sprite_rotation+Constants.PI);
        }
        public override void DrawFrontLayer(SpriteBatch sprite_batch) {
            base.DrawFrontLayer(sprite_batch);
            // The ring pivots on texture pixel (25, 25) and turns by ring_theta whatever way the
            // boss faces, at layer depth 0.5.
            sprite_batch.Draw(Data.Boss3_ring_texure, Util.Convert(Body.GetPosition()), null, Color.White, ring_theta, new Vector2(25f,25f), 1f, SpriteEffects.None, 0.5f);
        }

        public override GameObjectSource GetSource() { return new GameObjectSource(Constants.BOSS3_INDEX, this.Body.GetPosition(), this.Association, this.StartDirection); }
        public override string GetTypeInfo()
        {
            return "Boss 3";
        }

        public override void RemoveFromLevel()
        {
            base.RemoveFromLevel();
            Vec2 position = Body.GetPosition();
            level.InsertionQueue.Enqueue(new Soul(level, position.X, position.Y));
        }

        public override float TurnRadius
        {
            // Reports MAX_TURN, 5, as this boss's turn limit.
            get { return MAX_TURN; }
        }

        public override float EnemyAttackDamage
        {
            get { return ENEMY_ATTACK_DAMAGE; }
        }

        public override float EnemyCollisionDamage
        {
            get { return ENEMY_COLLISION_DAMAGE; }
        }

        public override int EnemyInvincibility
        {
            get { return ENEMY_INVINCIBILITY; }
        }

        /// <summary>
        /// Because this is true, Enemy.Update skips this boss when it looks for a nearby enemy to
        /// scare.
        /// </summary>
        public override bool Fearless 
        {
            get { return true; }
        }
    }
}
